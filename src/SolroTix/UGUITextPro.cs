/*
 * Exposes a TextMeshProUGUI on the same GameObject through the shared text-part interface,
 * converting alignment with TextUtil.
 */
using TMPro;
using UnityEngine;

namespace SolroTix
{
	[RequireComponent(typeof(TextMeshProUGUI))]
	public class UGUITextPro : AbstractUGUIText
	{
		private TextMeshProUGUI message;

		public TextMeshProUGUI Message
		{
			get
			{
				if (this.message == null)
				{
					this.message = base.GetComponent<TextMeshProUGUI>();
				}
				return this.message;
			}
		}

		public override string Text
		{
			get
			{
				return this.Message.text;
			}
			set
			{
				this.Message.text = value;
			}
		}

		public override int FontSize
		{
			get
			{
				// TextMeshPro sizes are floats; the cast truncates, so 14.7 reads back as 14.
				return (int)this.Message.fontSize;
			}
			set
			{
				this.Message.fontSize = value;
			}
		}

		public override TextAnchor Alignment
		{
			get
			{
				// Options with no mapping in TextUtil read as MiddleCenter.
				return TextUtil.TextOptionToTextAnchor(this.Message.alignment);
			}
			set
			{
				this.Message.alignment = TextUtil.TextAnchorToTextOption(value);
			}
		}

		public override Color Color
		{
			get
			{
				return this.Message.color;
			}
			set
			{
				this.Message.color = value;
			}
		}

		public override void SetFont(Font font)
		{
		}
	}
}
