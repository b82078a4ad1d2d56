/*
 * Drives a powered arm that grabs a Player-tagged object it touches, stretches out to its max
 * length carrying it, and pulls back when the held object hits something else. The arm's length
 * lives in degree: the tweens in the two stretch coroutines write it, and Update copies it each
 * frame into every arm's x scale. OnCollisionEnter chooses between grabbing and releasing by
 * isHoldMouse, and skips contacts while unplugged or while a stretch tween runs. A trigger contact
 * on the arm's side plays a hit sound and a camera shake, at most once per half second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class ArmMachine : NoBatteryObject
{
	public override void Init()
	{
		this.maxDegree = this.degree;
		// The arm starts retracted at 1.5, the length the retract tween returns to.
		this.minDegree = 1.5f;
		this.degree = this.minDegree;
		this.isHit = false;
	}

	public override void OnConnected()
	{
		base.OnConnected();
		this.anim.SetBool("attack", true);
		this.currentAnimRate = this.anim.speed;
		// Animation rate scales with how far out the arm is, and Mathf.Lerp clamps the fraction to
		// 0..1: at 1.5 of a max of 7 it runs at about 21% of the rate read just above.
		this.anim.speed = Mathf.Lerp(0f, this.currentAnimRate, this.degree / this.max);
	}

	public override void OnDisconnected()
	{
		base.OnDisconnected();
		if (this.anim)
		{
			this.anim.SetBool("attack", false);
		}
	}

	/// <summary>
	/// The arms stretch along their x to the degree; a stretch's tween sets isAnimating again in each
	/// of its updates, so it is clear once the tween is done.
	/// </summary>
	private void Update()
	{
		foreach (Transform arm in this.arms)
		{
			arm.localScale = new Vector3(this.degree, arm.localScale.y, arm.localScale.z);
		}
		this.isAnimating = false;
	}

	private IEnumerator StartStretchArm(Action callback)
	{
		float nowDegree = this.degree;
		float max = this.max;
		float start = nowDegree;
		bool isEnd = false;
		// Tween length is the distance left times speed, so with the defaults 1.5 to 7 takes 27.5
		// seconds.
		DOVirtual.Float(nowDegree, max, (max - nowDegree) * this.speed, delegate(float t)
		{
			this.degree = t;
			this.isAnimating = true;
			Vector3 localPosition = this.holdObj.localPosition;
			// The held object follows the stretch half a unit behind it: from a start of 1.5, at t
			// = 7 its local x becomes 5.
			this.holdObj.localPosition = new Vector3(t - start - 0.5f, localPosition.y, localPosition.z);
		}).OnComplete(delegate()
		{
			isEnd = true;
		});
		while (!isEnd)
		{
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
		yield break;
	}

	private IEnumerator EndStretchArm()
	{
		float nowDegree = this.degree;
		float min = this.minDegree;
		float start = nowDegree;
		bool isEnd = false;
		// Waits one frame before starting the retract.
		yield return null;
		DOVirtual.Float(nowDegree, min, (nowDegree - min) * this.speed, delegate(float t)
		{
			this.degree = t;
			this.isAnimating = true;
			Vector3 localPosition = this.holdObj.localPosition;
			this.holdObj.localPosition = new Vector3(t - start, localPosition.y, localPosition.z);
		}).OnComplete(delegate()
		{
			// Grabbing becomes possible again only once the arm is fully back.
			this.isHoldMouse = false;
			isEnd = true;
		});
		while (!isEnd)
		{
			yield return null;
		}
		yield break;
	}

	private void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		// Ignores colliders lying to the right of the first arm in world x.
		if (this.arms[0].position.x - col.transform.position.x < 0f)
		{
			return;
		}
		if (!this.isHit)
		{
			this.isHit = true;
			AudioManager.PlaySE(SEENUM.StrongHit);
			MyUtility.CameraShakes(this.color, 0.5f, 0.5f, 15f, 0.4f);
			DOVirtual.DelayedCall(0.5f, delegate()
			{
				this.isHit = false;
			}, true);
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		if (!this.IsConnectedPlug())
		{
			return;
		}
		if (this.isAnimating)
		{
			return;
		}
		if (!this.isHoldMouse)
		{
			if (col.gameObject.tag == "Player")
			{
				this.holdObj = col.transform;
				this.isHoldMouse = true;
				base.StartCoroutine(this.StartStretchArm(null));
			}
		}
		else if (col.collider.tag != "Player")
		{
			// While holding, any contact not tagged Player ends the hold: its parent TagChanger,
			// if any, runs its check, and the arm retracts.
			TagChanger tagChanger = col.collider.GetComponentInParent<TagChanger>();
			if (tagChanger)
			{
				tagChanger.CheckChange();
			}
			base.StartCoroutine(this.EndStretchArm());
		}
	}

	[SerializeField]
	private Transform[] arms;

	[SerializeField]
	private Animator anim;

	[SerializeField]
	private float speed = 5f;

	[SerializeField]
	private float max = 7f;

	private float currentAnimRate;

	[SerializeField]
	private RendererColorChanger colorChanger;

	private float minDegree;

	private float maxDegree;

	private float degree;

	private bool isHit;

	private bool isAnimating;

	private bool isHoldMouse;

	private Transform holdObj;
}
