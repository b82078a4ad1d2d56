/*
 * Base for uGUI parts, fetching the GameObject's RectTransform on first access and caching it
 * afterwards.
 */
using UnityEngine;

namespace SolroTix
{
	public abstract class UGUIParts : UIParts
	{
		private RectTransform rectTransform;

		public RectTransform RectTransform
		{
			get
			{
				if (this.rectTransform == null)
				{
					this.rectTransform = base.GetComponent<RectTransform>();
				}
				return this.rectTransform;
			}
		}
	}
}
