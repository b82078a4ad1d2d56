/*
 * Base for UI parts, building alpha access, a DOTween fade and small activation and position
 * helpers on the abstract Color each subclass supplies.
 */
using DG.Tweening;
using UnityEngine;

namespace SolroTix
{
	public abstract class UIParts : PoolMonoBehaviour, IUIParts
	{
		private Color tempColor;

		private bool isSetDefaultAlpha;

		private float defaultAlpha;

		public abstract Color Color { get; set; }

		public virtual float Alpha
		{
			get
			{
				return this.Color.a;
			}
			set
			{
				// Alpha changes only the a channel: the color is read, edited and written back
				// whole.
				this.tempColor = this.Color;
				this.tempColor.a = value;
				this.Color = this.tempColor;
			}
		}

		public float DefaultAlpha
		{
			get
			{
				// Captured on the first read only; later alpha changes do not alter it.
				if (!this.isSetDefaultAlpha)
				{
					this.isSetDefaultAlpha = true;
					this.defaultAlpha = this.Color.a;
				}
				return this.defaultAlpha;
			}
		}

		public Tweener DOFade(float endValue, float duration)
		{
			return DOTween.To(() => this.Alpha, alpha => this.Alpha = alpha, endValue, duration);
		}

		public void SetActiveIfNot(bool active)
		{
			if (base.gameObject.activeSelf != active)
			{
				base.gameObject.SetActive(active);
			}
		}

		public void SetLocalPositionX(float x)
		{
			Vector3 localPosition = base.transform.localPosition;
			localPosition.x = x;
			base.transform.localPosition = localPosition;
		}
	}
}
