using System.Collections;
using UnityEngine;

public class FanWithRaycast : Fan
{
	/// <summary>
	/// Radius, distance and push strength are set in the Inspector.
	/// </summary>
	[SerializeField]
	private float rayRadius;

	[SerializeField]
	private float rayDistance;

	[SerializeField]
	private float windPower;

	private Coroutine checkCor;

	/// <summary>
	/// Overrides the Fan hooks, so the checking coroutine follows the connection state.
	/// </summary>
	public override void OnConnected()
	{
		
	}

	public override void OnDisconnected()
	{
		
	}

	private IEnumerator Checking()
	{
		return null;
	}
}
