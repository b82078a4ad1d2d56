/*
 * Holds the thumbnail sprite shown for a skin.
 */
using UnityEngine;

public class ReplicaSkin : MonoBehaviour
{
	[SerializeField]
	public Sprite thumbnail;

	public void BecomeUIObj()
	{
		
	}

	private void SetLayerRecursively(GameObject self, int layer)
	{
		
	}
}
