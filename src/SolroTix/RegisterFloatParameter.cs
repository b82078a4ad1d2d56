using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// A float kept in PlayerPrefs under its key; 0 until set.
	/// </summary>
	public class RegisterFloatParameter
	{
		private readonly string key;

		public RegisterFloatParameter(string key)
		{
			this.key = key;
		}

		public float Value
		{
			get
			{
				return PlayerPrefs.GetFloat(this.key, 0f);
			}
			set
			{
				PlayerPrefs.SetFloat(this.key, value);
			}
		}
	}
}
