using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// A dialog is its object: Show makes it active, Hide inactive.
	/// </summary>
	public class Dialog : MonoBehaviour, IDialog
	{
		public virtual void Show()
		{
			base.gameObject.SetActive(true);
		}

		public virtual void Hide()
		{
			base.gameObject.SetActive(false);
		}
	}
}
