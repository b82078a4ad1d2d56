/*
 * Converts between Unity's TextAnchor and TextMeshPro's TextAlignmentOptions, so parts backed by
 * TextMeshPro can expose alignment as a TextAnchor. Each of the nine anchors comes back unchanged
 * after a trip through both methods.
 */
using System;
using TMPro;
using UnityEngine;

namespace SolroTix
{
	public static class TextUtil
	{
		public static TextAnchor TextOptionToTextAnchor(TextAlignmentOptions options)
		{
			// Several options fold onto one anchor, so the reverse trip can differ: MidlineLeft
			// reads as MiddleLeft, which converts back to Left.
			switch (options)
			{
			case TextAlignmentOptions.TopLeft:
				return TextAnchor.UpperLeft;
			case TextAlignmentOptions.Left:
			case TextAlignmentOptions.MidlineLeft:
				return TextAnchor.MiddleLeft;
			case TextAlignmentOptions.Top:
				return TextAnchor.UpperCenter;
			case TextAlignmentOptions.Center:
			case TextAlignmentOptions.CenterGeoAligned:
				return TextAnchor.MiddleCenter;
			case TextAlignmentOptions.TopRight:
				return TextAnchor.UpperRight;
			case TextAlignmentOptions.Right:
			case TextAlignmentOptions.MidlineRight:
				return TextAnchor.MiddleRight;
			case TextAlignmentOptions.BottomLeft:
			case TextAlignmentOptions.BottomJustified:
			case TextAlignmentOptions.BottomFlush:
				return TextAnchor.LowerLeft;
			case TextAlignmentOptions.BottomRight:
				return TextAnchor.LowerRight;
			case TextAlignmentOptions.Bottom:
				return TextAnchor.LowerCenter;
			}
			// Any option not listed, such as a justified one other than BottomJustified, reads as
			// MiddleCenter.
			return TextAnchor.MiddleCenter;
		}

		public static TextAlignmentOptions TextAnchorToTextOption(TextAnchor anchor)
		{
			switch (anchor)
			{
			case TextAnchor.UpperLeft:
				return TextAlignmentOptions.TopLeft;
			case TextAnchor.MiddleLeft:
				return TextAlignmentOptions.Left;
			case TextAnchor.LowerLeft:
				return TextAlignmentOptions.BottomLeft;
			case TextAnchor.UpperCenter:
				return TextAlignmentOptions.Top;
			case TextAnchor.MiddleCenter:
				return TextAlignmentOptions.Center;
			case TextAnchor.LowerCenter:
				return TextAlignmentOptions.Bottom;
			case TextAnchor.UpperRight:
				return TextAlignmentOptions.TopRight;
			case TextAnchor.MiddleRight:
				return TextAlignmentOptions.Right;
			case TextAnchor.LowerRight:
				return TextAlignmentOptions.BottomRight;
			// Only an integer cast outside the nine defined anchors reaches here, and it throws.
			default:
				throw new ArgumentOutOfRangeException("anchor", anchor, null);
			}
		}
	}
}
