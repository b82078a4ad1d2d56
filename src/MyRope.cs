using System;
using RopeMinikit;
using UnityEngine;

public class MyRope : MonoBehaviour
{
	public float MaxDistance
	{
		get
		{
			return 20f;
		}
	}

	/// <summary>
	/// Idempotent: later calls return early, so the rope is initialised at most once per component.
	/// </summary>
	public void Init()
	{
		if (this.isInitialized)
		{
			return;
		}
		this.rope.Init();
		this.isInitialized = true;
	}

	public void SetMaterial(Material mat)
	{
		// Sets the shared material, so the change is visible on every renderer sharing that asset.
		this.rope.GetComponent<MeshRenderer>().sharedMaterial = mat;
	}

	public Vector3 GetCenterPos()
	{
		return this.rope.GetCenterPos();
	}

	/// <summary>
	/// The rope's end at the socket: the nearer of its two ends.
	/// </summary>
	public Transform GetAnchor(GameObject socket)
	{
		Vector3 pos = socket.transform.position;
		return (this.first.position - pos).sqrMagnitude <= (this.end.position - pos).sqrMagnitude ? this.first : this.end;
	}

	/// <summary>
	/// Lays the rope's path to the socket: its end there stands on the socket.
	/// </summary>
	public void ConnectPath(GameObject socket)
	{
		this.GetAnchor(socket).position = socket.transform.position;
	}

	/// <summary>
	/// Pulls the rope's end at the socket back in to the rope.
	/// </summary>
	public void PullInRope(GameObject socket)
	{
		this.GetAnchor(socket).localPosition = Vector3.zero;
	}

	public float length = 1f;

	[SerializeField]
	private Rope rope;

	public Material material;

	public Transform first;

	public Transform end;

	/// <summary>
	/// The rope's minus end, where the charge goes back; its first child is the point.
	/// </summary>
	public GameObject minusChargeObject;

	[NonSerialized]
	private bool isInitialized;
}
