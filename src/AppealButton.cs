/*
 * Pulses the button to draw attention, in a loop that PlayAppeal starts and that StopAppeal or
 * deactivation ends, restoring normal scale.
 */
using System.Collections;
using Dralavel;
using UnityEngine;

public class AppealButton : ButtonParts
{
	[SerializeField]
	private float emphasisScale;

	[SerializeField]
	private KagayakiEffect kagayakiEffect;

	private Coroutine appealCor;

	public void PlayAppeal()
	{
		// Stopping first keeps one loop per button.
		StopAppeal();
		appealCor = StartCoroutine(Appeal());
	}

	public void StopAppeal()
	{
		if (appealCor != null)
		{
			StopCoroutine(appealCor);
			appealCor = null;
		}
		transform.localScale = Vector3.one;
	}

	protected override void OnDeactivate()
	{
		StopAppeal();
	}

	// Swells to the emphasis scale and back, with a shine, once a second.
	private IEnumerator Appeal()
	{
		while (true)
		{
			kagayakiEffect?.ShowKagayaki();
			// For rate 0, 0.5 and 1 the Lerp factor is 1, 0 and 1, so the scale goes 1,
			// emphasisScale, 1.
			yield return CorUtil.ChangeValue(rate => transform.localScale = Vector3.one * Mathf.Lerp(emphasisScale, 1f, Mathf.Abs(rate * 2f - 1f)), 0.4f, null);
			yield return new WaitForSeconds(0.6f);
		}
	}
}
