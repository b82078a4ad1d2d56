using Dralavel;
using UnityEngine;

public class KagayakiEffect : uGUIParts
{
	[SerializeField]
	private RectTransform kagayakiRectTrans;

	private Coroutine kagayakiCor;

	// The shine runs from just left of the part to just right of it.
	private float Distance => (((RectTransform)transform).sizeDelta.x + kagayakiRectTrans.sizeDelta.x) / 2f;

	public void ResetPos()
	{
		kagayakiRectTrans.anchoredPosition = new Vector2(-Distance, 0f);
	}

	/// <summary>
	/// Duration defaults to 1.2 seconds in both overloads. The shine takes the part's height and
	/// fillRate of its width.
	/// </summary>
	public void ShowKagayaki(Vector2 size, float fillRate, float duration = 1.2f)
	{
		kagayakiRectTrans.sizeDelta = new Vector2(size.x * fillRate, size.y);
		ShowKagayaki(duration);
	}

	public void ShowKagayaki(float duration = 1.2f)
	{
		ResetPos();
		ChangeKagayaki(duration, MyAnimationCurves.Instance.GetAnimationCurve(MyAnimationCurveType.EaseInOut));
	}

	private void UpdateKagayaki(AnimationCurve animationCurve, float currentRate)
	{
		kagayakiRectTrans.anchoredPosition = new Vector2(Mathf.Lerp(-Distance, Distance, animationCurve.Evaluate(currentRate)), 0f);
	}

	private void ChangeKagayaki(float duration, AnimationCurve curve)
	{
		if (kagayakiCor != null)
		{
			StopCoroutine(kagayakiCor);
		}
		kagayakiCor = StartCoroutine(CorUtil.ChangeValue(rate => UpdateKagayaki(curve, rate), duration, () => kagayakiCor = null));
	}
}
