/*
 * Wraps a uGUI Image as a part, caching the component on first use and passing color, sprite and
 * fill amount through to it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroTix
{
	[RequireComponent(typeof(Image))]
	public class UGUIImage : UGUIParts
	{
		private Image image;

		public Image Image
		{
			get
			{
				if (this.image == null)
				{
					this.image = base.GetComponent<Image>();
				}
				return this.image;
			}
		}

		public void Init(Sprite sprite)
		{
			this.Sprite = sprite;
		}

		public float FillAmount => this.Image.fillAmount;

		public void SetFillAmount(float amount)
		{
			this.Image.fillAmount = amount;
		}

		public Sprite Sprite
		{
			get
			{
				return this.Image.sprite;
			}
			set
			{
				this.Image.sprite = value;
				// Resizes the rect to the sprite's native pixel size on every assignment,
				// including through Init.
				this.Image.SetNativeSize();
			}
		}

		public override Color Color
		{
			get
			{
				return this.Image.color;
			}
			set
			{
				this.Image.color = value;
			}
		}
	}
}
