/*
 * Drives a TextMeshPro on the same GameObject as a 3D part, passing text, color and size straight
 * through and converting alignment with TextUtil. Changing alignment also moves the object along
 * world x and copies the new alignment to child TextMeshPro components.
 */
using TMPro;
using UnityEngine;

namespace SolroTix
{
	[RequireComponent(typeof(TextMeshPro))]
	public class Text3DPro : AbstractTextMesh
	{
		private TextMeshPro textMesh;

		public TextMeshPro TextMesh
		{
			get
			{
				if (this.textMesh == null)
				{
					this.textMesh = base.GetComponent<TextMeshPro>();
				}
				return this.textMesh;
			}
		}

		public override string Text
		{
			get
			{
				return this.TextMesh.text;
			}
			set
			{
				this.TextMesh.text = value;
			}
		}

		public override Color Color
		{
			get
			{
				return this.TextMesh.color;
			}
			set
			{
				this.TextMesh.color = value;
			}
		}

		public override int FontSize
		{
			get
			{
				return (int)this.TextMesh.fontSize;
			}
			set
			{
				this.TextMesh.fontSize = value;
			}
		}

		public override TextAnchor Alignment
		{
			get
			{
				return TextUtil.TextOptionToTextAnchor(this.TextMesh.alignment);
			}
			set
			{
				// Returns before any move when the new anchor maps to the current option, so
				// setting the same alignment twice never shifts the object.
				if (TextUtil.TextAnchorToTextOption(value) == this.TextMesh.alignment)
				{
					return;
				}
				// Read before the assignment below, because the getter reads the TextMeshPro's
				// alignment.
				TextAnchor previous = this.Alignment;
				this.TextMesh.alignment = TextUtil.TextAnchorToTextOption(value);
				Vector3 position = base.transform.position;
				float scaleX = base.transform.localScale.x;
				// The previous alignment's shift is undone first (a left one moved right, a right one
				// left; the anchor's column is its value mod 3), so shifts never pile up.
				position.x -= (float)(1 - (int)previous % 3) * this.TextMesh.text.Length * (this.TextMesh.fontSize * 0.2f) * scaleX;
				switch (value)
				{
				case TextAnchor.UpperLeft:
				case TextAnchor.MiddleLeft:
				case TextAnchor.LowerLeft:
					// The shift is length × fontSize × 0.2 × scale.x: for 3 characters at size 10
					// and scale 1 that is 6, so going from MiddleLeft to MiddleRight moves x by −6
					// then −6, or −12 in all.
					position.x += this.TextMesh.text.Length * (this.TextMesh.fontSize * 0.2f) * scaleX;
					break;
				case TextAnchor.UpperRight:
				case TextAnchor.MiddleRight:
				case TextAnchor.LowerRight:
					position.x -= this.TextMesh.text.Length * (this.TextMesh.fontSize * 0.2f) * scaleX;
					break;
				}
				base.transform.position = position;
				// Includes inactive children; the part's own TextMeshPro is skipped.
				foreach (TextMeshPro textMeshPro in base.transform.GetComponentsInChildren<TextMeshPro>(true))
				{
					if (!(textMeshPro == this.TextMesh))
					{
						textMeshPro.alignment = TextUtil.TextAnchorToTextOption(value);
					}
				}
			}
		}
	}
}
