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
		base.OnConnected();
		checkCor = StartCoroutine(Checking());
	}

	public override void OnDisconnected()
	{
		base.OnDisconnected();
		if (checkCor != null)
		{
			StopCoroutine(checkCor);
			checkCor = null;
		}
	}

	/// <summary>
	/// Each physics step, every body the wind's sphere sweep reaches is pushed along the fan's
	/// forward by windPower.
	/// </summary>
	private IEnumerator Checking()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			foreach (var hit in Physics.SphereCastAll(transform.position, rayRadius, transform.forward, rayDistance))
			{
				var body = hit.rigidbody;
				if (body != null && !body.isKinematic)
				{
					body.AddForce(transform.forward * windPower, ForceMode.Acceleration);
				}
			}
		}
	}
}
