using DG.Tweening;
using UnityEngine;

namespace SolroTix
{
	public class UGUIButton3D : UGUIButton
	{
		[SerializeField]
		private UGUIImage buttonImage;

		[SerializeField]
		private UGUIImage shadowImage;

		protected override void OnClick()
		{
			base.OnClick();
			if (base.Interactable)
			{
				// Completing any running tween (targeted at the face below) first stops repeated
				// presses from starting at a half-moved position.
				this.buttonImage.RectTransform.DOComplete(true);
				Vector3 localPosition = this.buttonImage.RectTransform.localPosition;
				// Moves down 10 units over 0.5 seconds, then snaps back to the start.
				Vector3 endPosition = this.buttonImage.RectTransform.localPosition - new Vector3(0f, 10f, 0f);
				DOTween.To(delegate(float t)
				{
					this.buttonImage.RectTransform.localPosition = Vector3.Lerp(localPosition, endPosition, t);
				}, 0f, 1f, 0.5f).SetTarget(this.buttonImage.RectTransform).OnComplete(delegate
				{
					this.buttonImage.RectTransform.localPosition = localPosition;
				});
			}
		}
	}
}
