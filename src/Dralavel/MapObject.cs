/*
 * Moves, scales and turns the object's Transform, either at once or as a timed change. A timed
 * change is a coroutine from CorUtil.ChangeValue that feeds a rate to a private step method, which
 * maps it through an AnimationCurve and interpolates between stored start and end values. There
 * are three coroutine slots: movementCor for world and local moves, scaleCor for scale, and
 * rotationCor for Euler rotation, forward turning and Looking. Starting a change in a slot stops
 * the one already running there. Activate and Deactivate set IsActive and the GameObject's active
 * state around virtual hooks, and collision and trigger calls are passed on to virtual Transform
 * hooks.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Dralavel
{
	public class MapObject : MonoBehaviour
	{
		[SerializeField]
		private MapObjType mapObjType;

		[SerializeField]
		protected AnimationCurve movementCurve;

		/// <summary>
		/// Shared by the world and local moves, which both run in movementCor, so a new move of
		/// either kind stops the old one before these values are read again.
		/// </summary>
		private Vector3 startPos;

		private Vector3 endPos;

		protected Coroutine movementCor;

		[SerializeField]
		protected AnimationCurve scaleCurve;

		private Vector3 startScale;

		private Vector3 endScale;

		private Coroutine scaleCor;

		[SerializeField]
		protected AnimationCurve rotationCurve;

		/// <summary>
		/// Shared by the world and local rotations. These are Euler angles interpolated per
		/// component, so a change from 350 to 10 on one axis passes back through 180 rather than
		/// crossing 0.
		/// </summary>
		protected Vector3 startRotation;

		protected Vector3 endRotation;

		protected Coroutine rotationCor;

		/// <summary>
		/// Read on every step of Looking, so the target must still exist while that change runs.
		/// </summary>
		private Transform lookingTarget;

		private Vector3 startForward;

		private Vector3 endForward;

		/// <summary>
		/// When set, Awake calls Hide, so a subclass's Hide override also runs at that point.
		/// </summary>
		[SerializeField]
		protected bool hideOnAwake;

		public MapObjType MyMapObjType => mapObjType;

		public Vector3 MyWorldPos
		{
			get
			{
				return transform.position;
			}

			protected set
			{
				transform.position = value;
			}
		}

		public Vector3 MyLocalPos
		{
			get
			{
				return transform.localPosition;
			}

			protected set
			{
				transform.localPosition = value;
			}
		}

		public Vector3 MyScale
		{
			get
			{
				return transform.localScale;
			}

			protected set
			{
				transform.localScale = value;
			}
		}

		public Vector3 MyWorldRotation
		{
			get
			{
				// Unity returns these angles in the 0 to 360 range, so a rotation that begins from
				// the current value begins in that range.
				return transform.eulerAngles;
			}

			protected set
			{
				transform.eulerAngles = value;
			}
		}

		public Vector3 MyLocalRotation
		{
			get
			{
				return transform.localEulerAngles;
			}

			protected set
			{
				transform.localEulerAngles = value;
			}
		}

		public Vector3 MyForward
		{
			get
			{
				return transform.forward;
			}

			protected set
			{
				transform.forward = value;
			}
		}

		/// <summary>
		/// Set only by Activate and Deactivate; Show and Hide change the GameObject's active state
		/// without touching it.
		/// </summary>
		public bool IsActive { get; private set; }

		protected virtual void Awake()
		{
			if (hideOnAwake)
			{
				Hide();
			}
		}

		private void MoveWorldPos(AnimationCurve animationCurve, float currentRate)
		{
			// LerpUnclamped lets curve values outside 0 to 1 overshoot: with start (0,0,0), end
			// (10,0,0) and a curve value of 1.2, the object goes to (12,0,0).
			MyWorldPos = Vector3.LerpUnclamped(startPos, endPos, Rate(animationCurve, currentRate));
		}

		public void MoveWorldPos(Vector3 idealPos)
		{
			MyWorldPos = idealPos;
		}

		/// <summary>
		/// Overloads without a curve use the serialized curve of their kind, and overloads with one
		/// use the curve passed in. Those without a start value begin from the current one.
		/// </summary>
		public void MoveWorldPos(Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			MoveWorldPos(MyWorldPos, idealPos, duration, onFinish);
		}

		public void MoveWorldPos(Vector3 startPos, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			this.startPos = startPos;
			endPos = idealPos;
			// The fields are overwritten before Run stops the previous coroutine. No step of the
			// old coroutine runs in between, because both happen within this one call.
			movementCor = Run(movementCor, movementCurve, duration, MoveWorldPos, onFinish);
		}

		public void MoveWorldPos(AnimationCurve animationCurve, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			startPos = MyWorldPos;
			endPos = idealPos;
			movementCor = Run(movementCor, animationCurve, duration, MoveWorldPos, onFinish);
		}

		private void MoveLocalPos(AnimationCurve animationCurve, float currentRate)
		{
			MyLocalPos = Vector3.LerpUnclamped(startPos, endPos, Rate(animationCurve, currentRate));
		}

		public void MoveLocalPos(Vector3 idealPos)
		{
			MyLocalPos = idealPos;
		}

		public void MoveLocalPos(Vector3 startPos, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			this.startPos = startPos;
			endPos = idealPos;
			movementCor = Run(movementCor, movementCurve, duration, MoveLocalPos, onFinish);
		}

		public void MoveLocalPos(Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			MoveLocalPos(MyLocalPos, idealPos, duration, onFinish);
		}

		public void MoveLocalPos(AnimationCurve animationCurve, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
			startPos = MyLocalPos;
			endPos = idealPos;
			movementCor = Run(movementCor, animationCurve, duration, MoveLocalPos, onFinish);
		}

		private void ChangeScale(AnimationCurve animationCurve, float currentRate)
		{
			MyScale = Vector3.LerpUnclamped(startScale, endScale, Rate(animationCurve, currentRate));
		}

		public void ChangeScale(Vector3 idealScale)
		{
			MyScale = idealScale;
		}

		public void ChangeScale(Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
			ChangeScale(MyScale, idealScale, duration, onFinish);
		}

		public void ChangeScale(Vector3 startScale, Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
			this.startScale = startScale;
			endScale = idealScale;
			scaleCor = Run(scaleCor, scaleCurve, duration, ChangeScale, onFinish);
		}

		public void ChangeScale(AnimationCurve animationCurve, Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
			startScale = MyScale;
			endScale = idealScale;
			scaleCor = Run(scaleCor, animationCurve, duration, ChangeScale, onFinish);
		}

		private void UpdateWorldRotation(AnimationCurve animationCurve, float currentRate)
		{
			MyWorldRotation = Vector3.LerpUnclamped(startRotation, endRotation, Rate(animationCurve, currentRate));
		}

		public void UpdateWorldRotation(Vector3 idealRotation)
		{
			MyWorldRotation = idealRotation;
		}

		public void UpdateWorldRotation(Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			UpdateWorldRotation(MyWorldRotation, idealRotation, duration, onFinish);
		}

		public void UpdateWorldRotation(Vector3 startRotation, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			this.startRotation = startRotation;
			endRotation = idealRotation;
			rotationCor = Run(rotationCor, rotationCurve, duration, UpdateWorldRotation, onFinish);
		}

		public void UpdateWorldRotation(AnimationCurve animationCurve, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			startRotation = MyWorldRotation;
			endRotation = idealRotation;
			rotationCor = Run(rotationCor, animationCurve, duration, UpdateWorldRotation, onFinish);
		}

		protected void UpdateLocalRotation(AnimationCurve animationCurve, float currentRate)
		{
			MyLocalRotation = Vector3.LerpUnclamped(startRotation, endRotation, Rate(animationCurve, currentRate));
		}

		public void UpdateLocalRotation(Vector3 idealRotation)
		{
			MyLocalRotation = idealRotation;
		}

		public void UpdateLocalRotation(Vector3 startRotation, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			this.startRotation = startRotation;
			endRotation = idealRotation;
			rotationCor = Run(rotationCor, rotationCurve, duration, UpdateLocalRotation, onFinish);
		}

		public void UpdateLocalRotation(Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			UpdateLocalRotation(MyLocalRotation, idealRotation, duration, onFinish);
		}

		public void UpdateLocalRotation(AnimationCurve animationCurve, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
			startRotation = MyLocalRotation;
			endRotation = idealRotation;
			rotationCor = Run(rotationCor, animationCurve, duration, UpdateLocalRotation, onFinish);
		}

		public void Look(Vector3 vec)
		{
			transform.LookAt(vec);
		}

		public void Look(Transform target)
		{
			transform.LookAt(target);
		}

		private void Looking(AnimationCurve animationCurve, float currentRate)
		{
			// The end direction is recomputed from the target's current position on every step
			// while the start stays fixed, so the turn follows a moving target.
			endForward = lookingTarget.position - transform.position;
			UpdateForward(animationCurve, currentRate);
		}

		public void Looking(Transform target, float duration, [Optional] Action onFinish)
		{
			lookingTarget = target;
			startForward = MyForward;
			rotationCor = Run(rotationCor, rotationCurve, duration, Looking, onFinish);
		}

		private void UpdateForward(AnimationCurve animationCurve, float currentRate)
		{
			// Slerp turns along the arc between the two directions: at a rate of 0.5, with start
			// (0,0,1) and end (1,0,0), the forward points halfway, at 45 degrees.
			MyForward = Vector3.Slerp(startForward, endForward, Rate(animationCurve, currentRate));
		}

		public void UpdateForward(Vector3 idealForward)
		{
			MyForward = idealForward;
		}

		public void UpdateForward(Vector3 startForward, Vector3 idealForward, float duration, [Optional] Action onFinish)
		{
			this.startForward = startForward;
			endForward = idealForward;
			rotationCor = Run(rotationCor, rotationCurve, duration, UpdateForward, onFinish);
		}

		public void UpdateForward(AnimationCurve animationCurve, Vector3 idealForward, float duration, [Optional] Action onFinish)
		{
			startForward = MyForward;
			endForward = idealForward;
			rotationCor = Run(rotationCor, animationCurve, duration, UpdateForward, onFinish);
		}

		public virtual void Show()
		{
			gameObject.SetActive(true);
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Activate()
		{
			if (!CanActivate())
			{
				return;
			}
			IsActive = true;
			// The object is made active before OnActivate, so an override can start coroutines on
			// it, which Unity refuses on an inactive GameObject.
			gameObject.SetActive(true);
			OnActivate();
		}

		/// <summary>
		/// An inactive object can be activated.
		/// </summary>
		protected virtual bool CanActivate()
		{
			return !IsActive;
		}

		protected virtual void OnActivate()
		{
		}

		public void Deactivate()
		{
			// There is no guard here, unlike Activate, so calling Deactivate twice runs
			// OnDeactivate twice.
			IsActive = false;
			OnDeactivate();
			// OnDeactivate runs while the GameObject is still active. Deactivating it afterwards
			// also stops every coroutine on this behaviour, including any change in progress.
			gameObject.SetActive(false);
		}

		protected virtual void OnDeactivate()
		{
		}

		public virtual void SetParent(Transform oya)
		{
			transform.SetParent(oya);
		}

		public void OnCollidedEnter(Collision coll)
		{
			// These overloads, like the Collider ones below, pass only the other object's
			// Transform to the virtual hook.
			OnCollidedEnter(coll.transform);
		}

		public void OnCollidedEnter(Collision2D coll)
		{
			OnCollidedEnter(coll.transform);
		}

		protected virtual void OnCollidedEnter(Transform coll)
		{
		}

		public void OnHittedEnter(Collider coll)
		{
			OnHittedEnter(coll.transform);
		}

		public void OnHittedEnter(Collider2D coll)
		{
			OnHittedEnter(coll.transform);
		}

		protected virtual void OnHittedEnter(Transform coll)
		{
		}

		protected void StopAllCoroutine()
		{
			// Stops every coroutine on this behaviour, including those a subclass started, unlike
			// Run, which stops only the coroutine in one slot.
			StopAllCoroutines();
		}

		/// <summary>
		/// Runs step over the duration in place of the running change, then calls onFinish.
		/// </summary>
		private Coroutine Run(Coroutine running, AnimationCurve animationCurve, float duration, Action<AnimationCurve, float> step, Action onFinish)
		{
			if (running != null)
			{
				// Only the slot passed in is stopped, and changes in the other slots keep running,
				// so a move and a scale can run at the same time.
				StopCoroutine(running);
			}
			// The lambda binds the curve chosen by the overload, so the step keeps using that
			// curve for the whole change.
			return StartCoroutine(CorUtil.ChangeValue(rate => step(animationCurve, rate), duration, onFinish));
		}

		/// <summary>
		/// The curve's value at the rate; a curve without keys is linear.
		/// </summary>
		private static float Rate(AnimationCurve animationCurve, float currentRate)
		{
			// A null curve is treated the same way as a curve without keys.
			return animationCurve != null && animationCurve.length > 0 ? animationCurve.Evaluate(currentRate) : currentRate;
		}
	}
}
