using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The attribute makes Unity add a BaseObject whenever this component is added, and blocks removing
/// that BaseObject while this stays.
/// </summary>
[RequireComponent(typeof(BaseObject))]
public class BaseEffect : MonoBehaviour
{
	private Coroutine lateCor;

	public ParticleSystem MyEffect
	{
		get;
		protected set;
	}

	protected virtual void Awake()
	{
		InitEffect();
	}

	/// <summary>
	/// Finds the effect's particle system, on this object or under it.
	/// </summary>
	public void InitEffect()
	{
		MyEffect = GetComponentInChildren<ParticleSystem>(true);
	}

	/// <summary>
	/// Back to the start: stopped, cleared, no finish pending.
	/// </summary>
	public void Init()
	{
		if (lateCor != null)
		{
			StopCoroutine(lateCor);
			lateCor = null;
		}
		MyEffect.Stop();
		MyEffect.Clear();
	}

	public void Play()
	{
		MyEffect.Play();
	}

	/// <summary>
	/// Shows the effect object and plays it.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		Play();
	}

	/// <summary>
	/// Sets the effect up where it was placed and plays it.
	/// </summary>
	public void OnSetUp()
	{
		Init();
		Play();
	}

	public void Stop()
	{
		MyEffect.Stop();
	}

	public void Emit(int count = 1)
	{
		MyEffect.Emit(count);
	}

	public virtual void PlayEffect()
	{
		Play();
	}

	/// <summary>
	/// Generic overload so subclasses can take a typed parameter with no boxing at the call site.
	/// </summary>
	public virtual void PlayEffect<T>(T param)
	{
		Play();
	}

	public virtual void PlayEffect(Vector3 pos, int count)
	{
		transform.position = pos;
		Emit(count);
	}

	/// <summary>
	/// Plays the effect; onFinish runs once its particles are gone.
	/// </summary>
	public void Play(Action onFinish)
	{
		Play();
		lateCor = StartCoroutine(LateAction(onFinish));
	}

	public void Play(Action onFinish, Vector3 pos)
	{
		transform.position = pos;
		Play(onFinish);
	}

	private IEnumerator LateAction(Action act)
	{
		yield return new WaitWhile(() => MyEffect.IsAlive(true));
		lateCor = null;
		act?.Invoke();
	}

	public virtual void UpdateColor(Color newColor)
	{
		var main = MyEffect.main;
		main.startColor = newColor;
	}
}
