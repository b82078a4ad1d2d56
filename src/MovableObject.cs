/*
 * Moves an object from its starting position to its first child's position. A 0-to-1 tween drives
 * the move, and OnTweenUpdate maps it onto that line in local or world space, as set.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using SolroTix;
using UnityEngine;

public class MovableObject : MonoBehaviour
{
	/// <summary>
	/// The object goes from where it stands to where its first child stands, in its space.
	/// </summary>
	private void Awake()
	{
		m_transform = transform;
		Transform end = m_transform.GetChild(0);
		startPosition = space == Space.Self ? m_transform.localPosition : m_transform.position;
		// In Self space the child's offset is scaled and rotated into the parent's space: with
		// local scale (2,1,1), no rotation and the child at (1,0,0), the end lies 2 units along x.
		endPosition = space == Space.Self ? m_transform.localPosition + m_transform.localRotation * Vector3.Scale(m_transform.localScale, end.localPosition) : end.position;
	}

	private void Start()
	{
		StartCoroutine(isLoop ? Loop() : Move());
	}

	private IEnumerator Move()
	{
		yield return null;
		DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate)).SetEase(this.ease).SetRelative();
	}

	private IEnumerator Loop()
	{
		yield return null;
		DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate))
			.SetEase(this.ease)
			.OnComplete(delegate()
			{
				// A second pass follows the first, with no ease set.
				DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate));
			});
	}

	private void OnTweenUpdate(float t)
	{
		// Unclamped, so eases that overshoot carry the object past either end.
		Vector3 position = Vector3.LerpUnclamped(startPosition, endPosition, t);
		if (space == Space.Self)
			m_transform.localPosition = position;
		else
			m_transform.position = position;
	}

	[SerializeField]
	private Space space = Space.Self;

	[SerializeField]
	private float duration = 1f;

	[SerializeField]
	private bool isLoop;

	[SerializeField]
	private bool yoyo;

	[SerializeField]
	private EaseType ease;

	private Transform m_transform;

	private Vector3 startPosition;

	private Vector3 endPosition;
}
