using System.Collections;
using UnityEngine;

public class Dust : StageObject
{
	private DustCleaner sucker;

	private float maxDistance;

	private void Start()
	{
		
	}

	public void Sucked(DustCleaner _target)
	{
		
	}

	/// <summary>
	/// Runs as a coroutine and is driven per frame by Unity, not by a direct call.
	/// </summary>
	private IEnumerator Sucking()
	{
		return null;
	}
}
