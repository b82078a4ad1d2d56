using System.Collections;
using UnityEngine;

public class Dust : StageObject
{
	private DustCleaner sucker;

	private float maxDistance;

	private const float suckSpeed = 4f;

	private void Start()
	{
		
	}

	/// <summary>
	/// Taken by a cleaner: the dust flies into it, once.
	/// </summary>
	public void Sucked(DustCleaner _target)
	{
		if (sucker != null)
		{
			return;
		}
		sucker = _target;
		maxDistance = Vector3.Distance(transform.position, sucker.transform.position);
		StartCoroutine(Sucking());
	}

	/// <summary>
	/// Runs as a coroutine and is driven per frame by Unity, not by a direct call. The dust moves
	/// into the cleaner, shrinking as it nears it, and is gone once inside.
	/// </summary>
	private IEnumerator Sucking()
	{
		var scale = transform.localScale;
		float distance;
		while ((distance = Vector3.Distance(transform.position, sucker.transform.position)) > 0.05f)
		{
			transform.position = Vector3.MoveTowards(transform.position, sucker.transform.position, suckSpeed * Time.deltaTime);
			transform.localScale = scale * Mathf.Clamp01(distance / maxDistance);
			yield return null;
		}
		sucker.OnSucked();
		Destroy(gameObject);
	}
}
