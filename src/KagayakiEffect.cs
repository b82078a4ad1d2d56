using Dralavel;
using UnityEngine;

public class KagayakiEffect : uGUIParts
{
	[SerializeField]
	private RectTransform kagayakiRectTrans;

	private Coroutine kagayakiCor;

	public void ResetPos()
	{
		
	}

	/// <summary>
	/// Duration defaults to 1.2 seconds in both overloads.
	/// </summary>
	public void ShowKagayaki(Vector2 size, float fillRate, float duration = 1.2f)
	{
	}

	public void ShowKagayaki(float duration = 1.2f)
	{
		
	}

	private void UpdateKagayaki(AnimationCurve animationCurve, float currentRate)
	{
	}

	private void ChangeKagayaki(float duration, AnimationCurve curve)
	{
	}
}
