/*
 * Relays trigger enters and exits to the PressureButton, then tints the pad green while it
 * connects its path, red otherwise.
 */
using UnityEngine;

public class PressureButtonTrigger : MonoBehaviour
{
	[SerializeField]
	private PressureButton button;

	[SerializeField]
	private Renderer pressureRenderer;

	[SerializeField]
	private Color redColor;

	[SerializeField]
	private Color greenColor;

	private void OnTriggerEnter(Collider coll)
	{
		button.OnEnter(coll);
		// Read after OnEnter so the colour shows the updated state.
		UpdateState(button.IsConnectingPath);
	}

	private void OnTriggerExit(Collider coll)
	{
		button.OnExit(coll);
		UpdateState(button.IsConnectingPath);
	}

	private void UpdateState(bool isPushed)
	{
		pressureRenderer.material.color = isPushed ? greenColor : redColor;
	}
}
