using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// A screen of the game that is shown by Activate and hidden by DeActivate.
	/// </summary>
	public class Panel : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		public virtual void Activate()
		{
			base.gameObject.SetActive(true);
		}

		public virtual void DeActivate()
		{
			base.gameObject.SetActive(false);
		}
	}
}
