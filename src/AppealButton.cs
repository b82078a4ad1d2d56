using System.Collections;
using Dralavel;
using UnityEngine;

public class AppealButton : ButtonParts
{
	[SerializeField]
	private float emphasisScale;

	[SerializeField]
	private KagayakiEffect kagayakiEffect;

	/// <summary>
	/// Holds the running coroutine so that the appeal can be stopped.
	/// </summary>
	private Coroutine appealCor;

	public void PlayAppeal()
	{
		
	}

	public void StopAppeal()
	{
		
	}

	/// <summary>
	/// Runs when the button is deactivated.
	/// </summary>
	protected override void OnDeactivate()
	{
		
	}

	private IEnumerator Appeal()
	{
		return null;
	}
}
