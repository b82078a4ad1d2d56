/*
 * Abstract base for 3D text parts, declaring text, font size and alignment for subclasses to
 * supply.
 */
using TMPro;
using UnityEngine;

namespace SolroTix
{
	public abstract class AbstractTextMesh : UIParts3D, IUIText, IUIParts
	{
		public abstract string Text { get; set; }

		public abstract int FontSize { get; set; }

		public abstract TextAnchor Alignment { get; set; }
	}
}
