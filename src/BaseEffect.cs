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
		
	}

	public void InitEffect()
	{
		
	}

	public void Init()
	{
		
	}

	public void Play()
	{
		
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
		
	}

	public void Emit(int count = 1)
	{
		
	}

	public virtual void PlayEffect()
	{
	}

	/// <summary>
	/// Generic overload so subclasses can take a typed parameter with no boxing at the call site.
	/// </summary>
	public virtual void PlayEffect<T>(T param)
	{
	}

	public virtual void PlayEffect(Vector3 pos, int count)
	{
	}

	public void Play(Action onFinish)
	{
		
	}

	public void Play(Action onFinish, Vector3 pos)
	{
	}

	private IEnumerator LateAction(Action act)
	{
		return null;
	}

	public virtual void UpdateColor(Color newColor)
	{
	}
}
