/*
 * Slides a pair of door panels that swap places. On power, the left panel moves to the right
 * panel's starting x and the right panel to the left's; on power loss they move back. Both x
 * values come from where the panels stand at Awake. Each move starts from where the panels stand
 * now, after killing any running tween, and the blocking collider stays off while the panels open.
 */
using DG.Tweening;
using UnityEngine;

public class AutomaticDoor : NoBatteryObject
{
	private void Awake()
	{
		// Both x values are read from the placed panels, so the scene layout must be the unpowered
		// one that Init restores.
		this.closePositionX = this.left.localPosition.x;
		this.openPositionX = this.right.localPosition.x;
		Debug.Log("Awake");
	}

	public override void Init()
	{
		// Also zeroes both panels' local y and z.
		this.left.transform.localPosition = new Vector3(this.closePositionX, 0f, 0f);
		this.right.transform.localPosition = new Vector3(this.openPositionX, 0f, 0f);
	}

	public override void OnConnected()
	{
		base.OnConnected();
		this.closeCollision.enabled = false;
		// A move still running the other way stops here, so it cannot overwrite this one.
		this.leftTween?.Kill();
		this.rightTween?.Kill();
		float leftStartX = this.left.localPosition.x;
		float rightStartX = this.right.localPosition.x;
		AudioManager.PlaySE(SEENUM.Opendoor);
		this.leftTween = DOTween.To(delegate(float t)
		{
			this.left.localPosition = new Vector3(Mathf.Lerp(leftStartX, this.openPositionX, t), this.left.localPosition.y, this.left.localPosition.z);
		}, 0f, 1f, 1.5f);
		this.rightTween = DOTween.To(delegate(float t)
		{
			this.right.localPosition = new Vector3(Mathf.Lerp(rightStartX, this.closePositionX, t), this.right.localPosition.y, this.right.localPosition.z);
		}, 0f, 1f, 1.5f).OnComplete(delegate
		{
			// The collider comes back once the right panel arrives, 1.5 seconds on.
			this.closeCollision.enabled = true;
		});
	}

	public override void OnDisconnected()
	{
		base.OnDisconnected();
		this.leftTween?.Kill();
		this.rightTween?.Kill();
		float leftStartX = this.left.localPosition.x;
		float rightStartX = this.right.localPosition.x;
		AudioManager.PlaySE(SEENUM.Opendoor);
		this.leftTween = DOTween.To(delegate(float t)
		{
			// t is doubled and Lerp clamps it, so the panels arrive at half of the 0.75-second
			// tween, 0.375 seconds, and stay there.
			this.left.localPosition = new Vector3(Mathf.Lerp(leftStartX, this.closePositionX, t * 2f), this.left.localPosition.y, this.left.localPosition.z);
		}, 0f, 1f, 0.75f);
		this.rightTween = DOTween.To(delegate(float t)
		{
			this.right.localPosition = new Vector3(Mathf.Lerp(rightStartX, this.openPositionX, t * 2f), this.right.localPosition.y, this.right.localPosition.z);
		}, 0f, 1f, 0.75f);
	}

	[SerializeField]
	private Transform left;

	[SerializeField]
	private Transform right;

	[SerializeField]
	private BoxCollider closeCollision;

	private float closePositionX;

	private float openPositionX;

	private Tween leftTween;

	private Tween rightTween;
}
