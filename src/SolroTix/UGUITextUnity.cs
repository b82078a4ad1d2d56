/*
 * Exposes a legacy uGUI Text on the same GameObject through the shared text-part interface; each
 * property passes straight through, and alignment needs no conversion because Text already uses
 * TextAnchor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroTix
{
	[RequireComponent(typeof(Text))]
	public class UGUITextUnity : AbstractUGUIText
	{
		private Text message;

		public Text Message
		{
			get
			{
				if (this.message == null)
				{
					this.message = base.GetComponent<Text>();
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
				return this.Message.fontSize;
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
				return this.Message.alignment;
			}
			set
			{
				this.Message.alignment = value;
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
			// Assigns only when the font differs, so setting the current font again leaves the
			// component untouched.
			if (this.Message.font != font)
			{
				this.Message.font = font;
			}
		}
	}
}
