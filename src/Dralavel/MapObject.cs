using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Dralavel
{
	/// <summary>
	/// Base for scene objects. Position, scale, rotation and forward each keep their own curve,
	/// start and end values, so each can be driven separately.
	/// </summary>
	public class MapObject : MonoBehaviour
	{
		[SerializeField]
		private MapObjType mapObjType;

		[SerializeField]
		protected AnimationCurve movementCurve;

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

		protected Vector3 startRotation;

		protected Vector3 endRotation;

		protected Coroutine rotationCor;

		private Transform lookingTarget;

		private Vector3 startForward;

		private Vector3 endForward;

		[SerializeField]
		protected bool hideOnAwake;

		/// <summary>
		/// Read-only view of the serialized mapObjType; the field itself is set in the Inspector.
		/// </summary>
		public MapObjType MyMapObjType => default(MapObjType);

		public Vector3 MyWorldPos
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		public Vector3 MyLocalPos
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		public Vector3 MyScale
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		public Vector3 MyWorldRotation
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		public Vector3 MyLocalRotation
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		public Vector3 MyForward
		{
			get
			{
				return default(Vector3);
			}

			protected set
			{
			}
		}

		/// <summary>
		/// The setter is private, so only MapObject can change this flag; subclasses and callers
		/// can only read it.
		/// </summary>
		public bool IsActive { get; private set; }

		protected virtual void Awake()
		{
		}

		/// <summary>
		/// The private overloads take a curve and a rate instead of a target. They sit beside the
		/// public overloads of the same name, which take targets, durations and callbacks.
		/// </summary>
		private void MoveWorldPos(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void MoveWorldPos(Vector3 idealPos)
		{
		}

		/// <summary>
		/// onFinish carries [Optional], so callers may leave it out; an omitted Action argument
		/// arrives as null.
		/// </summary>
		public void MoveWorldPos(Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		public void MoveWorldPos(Vector3 startPos, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		/// <summary>
		/// This overload takes its own curve instead of relying on the serialized movementCurve.
		/// </summary>
		public void MoveWorldPos(AnimationCurve animationCurve, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		private void MoveLocalPos(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void MoveLocalPos(Vector3 idealPos)
		{
		}

		public void MoveLocalPos(Vector3 startPos, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		public void MoveLocalPos(Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		public void MoveLocalPos(AnimationCurve animationCurve, Vector3 idealPos, float duration, [Optional] Action onFinish)
		{
		}

		private void ChangeScale(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void ChangeScale(Vector3 idealScale)
		{
		}

		public void ChangeScale(Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
		}

		public void ChangeScale(Vector3 startScale, Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
		}

		public void ChangeScale(AnimationCurve animationCurve, Vector3 idealScale, float duration, [Optional] Action onFinish)
		{
		}

		private void UpdateWorldRotation(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void UpdateWorldRotation(Vector3 idealRotation)
		{
		}

		public void UpdateWorldRotation(Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		public void UpdateWorldRotation(Vector3 startRotation, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		public void UpdateWorldRotation(AnimationCurve animationCurve, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		protected void UpdateLocalRotation(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void UpdateLocalRotation(Vector3 idealRotation)
		{
		}

		public void UpdateLocalRotation(Vector3 startRotation, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		public void UpdateLocalRotation(Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		public void UpdateLocalRotation(AnimationCurve animationCurve, Vector3 idealRotation, float duration, [Optional] Action onFinish)
		{
		}

		public void Look(Vector3 vec)
		{
		}

		public void Look(Transform target)
		{
		}

		private void Looking(AnimationCurve animationCurve, float currentRate)
		{
		}

		/// <summary>
		/// Unlike Look, this overload takes a duration and an optional finish callback.
		/// </summary>
		public void Looking(Transform target, float duration, [Optional] Action onFinish)
		{
		}

		private void UpdateForward(AnimationCurve animationCurve, float currentRate)
		{
		}

		public void UpdateForward(Vector3 idealForward)
		{
		}

		public void UpdateForward(Vector3 startForward, Vector3 idealForward, float duration, [Optional] Action onFinish)
		{
		}

		public void UpdateForward(AnimationCurve animationCurve, Vector3 idealForward, float duration, [Optional] Action onFinish)
		{
		}

		public virtual void Show()
		{
		}

		public virtual void Hide()
		{
		}

		/// <summary>
		/// Public and non-virtual; subclasses hook in through CanActivate and OnActivate instead of
		/// overriding this.
		/// </summary>
		public void Activate()
		{
		}

		protected virtual bool CanActivate()
		{
			return default(bool);
		}

		protected virtual void OnActivate()
		{
		}

		public void Deactivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		/// <summary>
		/// The parameter name oya is kept as it stands.
		/// </summary>
		public virtual void SetParent(Transform oya)
		{
		}

		/// <summary>
		/// The public overloads accept 3D or 2D collision types. Subclasses override the protected
		/// Transform overload instead.
		/// </summary>
		public void OnCollidedEnter(Collision coll)
		{
		}

		public void OnCollidedEnter(Collision2D coll)
		{
		}

		protected virtual void OnCollidedEnter(Transform coll)
		{
		}

		/// <summary>
		/// Same split as OnCollidedEnter: public overloads for the 3D and 2D collider types, and a
		/// protected virtual Transform overload for subclasses.
		/// </summary>
		public void OnHittedEnter(Collider coll)
		{
		}

		public void OnHittedEnter(Collider2D coll)
		{
		}

		protected virtual void OnHittedEnter(Transform coll)
		{
		}

		protected void StopAllCoroutine()
		{
		}
	}
}
