using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// Common text contract for screen-space labels, backed by either text component.
	/// </summary>
	public abstract class AbstractUGUIText : UGUIParts, IUIText, IUIParts
	{
		public abstract string Text { get; set; }

		public abstract int FontSize { get; set; }

		public abstract TextAnchor Alignment { get; set; }

		public abstract void SetFont(Font font);
	}
}
