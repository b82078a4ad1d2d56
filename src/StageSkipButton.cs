/*
 * Slide-in skip button: Init records its resting position and a start position taken after the
 * Hidden state is applied, then deactivates it; Show reactivates it, tweens from start to resting
 * position, and sets the button to Normal when done.
 */
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class StageSkipButton : MonoBehaviour
{
	private Vector2 startPosition;

	private Vector2 defaultPosition;

	private RectTransform rect;

	private UGUIButton button;

	// Hidden here rather than in Start, which would hide the button again after a Show.
	public void Init()
	{
		button = GetComponent<UGUIButton>();
		rect = (RectTransform)base.transform;
		defaultPosition = rect.anchoredPosition;
		button.SetState(UGUIButton.State.Hidden);
		startPosition = rect.anchoredPosition;
		base.gameObject.SetActive(value: false);
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
		DOTween.To(delegate(float t)
		{
			rect.anchoredPosition = Vector2.Lerp(startPosition, defaultPosition, t);
		}, 0f, 1f, 0.15f).SetEase(Ease.OutBack).OnComplete(delegate
		{
			button.SetState(UGUIButton.State.Normal);
		});
	}
}
