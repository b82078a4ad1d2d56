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
