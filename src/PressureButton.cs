using UnityEngine;

/// <summary>
/// Entry points that a separate trigger component calls with the collider involved.
/// </summary>
public class PressureButton : HookUpObject
{
	public void OnEnter(Collider coll)
	{
		
	}

	public void OnExit(Collider coll)
	{
		
	}

	private void UpdateState(bool isPushed)
	{
	}
}
