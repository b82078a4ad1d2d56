using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using SolroTix;
using UnityEngine;

public class MovableObject : MonoBehaviour
{
	private void Awake()
	{
	}

	/// <summary>
	/// Waits one frame before starting, so the tween begins after the frame in which the coroutine
	/// was started.
	/// </summary>
	private IEnumerator Move()
	{
		yield return null;
		DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate)).SetEase(this.ease).SetRelative();
	}

	private IEnumerator Loop()
	{
		yield return null;
		// Runs one pass, then a second pass from its completion callback; the second pass has no
		// ease set and starts nothing further.
		DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate))
			.SetEase(this.ease)
			.OnComplete(delegate()
			{
				DOVirtual.Float(0f, 1f, this.duration, new TweenCallback<float>(this.OnTweenUpdate));
			});
	}

	private void OnTweenUpdate(float t)
	{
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
