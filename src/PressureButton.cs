using UnityEngine;

/// <summary>
/// Entry points that a separate trigger component calls with the collider involved.
/// </summary>
public class PressureButton : HookUpObject
{
	// The bodies on the button now; it stays pushed while one is.
	private readonly System.Collections.Generic.HashSet<Collider> pressers = new System.Collections.Generic.HashSet<Collider>();

	public void OnEnter(Collider coll)
	{
		pressers.Add(coll);
		UpdateState(pressers.Count > 0);
	}

	public void OnExit(Collider coll)
	{
		pressers.Remove(coll);
		UpdateState(pressers.Count > 0);
	}

	/// <summary>
	/// Pushed, the button connects its path; released, it disconnects it.
	/// </summary>
	private void UpdateState(bool isPushed)
	{
		if (isPushed == IsConnectingPath)
		{
			return;
		}
		if (isPushed)
		{
			OnConnectPath();
		}
		else
		{
			OnDisconnectPath();
		}
	}
}
