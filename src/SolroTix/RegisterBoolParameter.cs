using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// A bool kept in PlayerPrefs under its key; false until set.
	/// </summary>
	public class RegisterBoolParameter
	{
		private readonly string key;

		public RegisterBoolParameter(string key)
		{
			this.key = key;
		}

		public bool Value
		{
			get
			{
				return PlayerPrefs.GetInt(this.key, 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(this.key, value ? 1 : 0);
			}
		}
	}
}
