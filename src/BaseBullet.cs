/*
 * On its first collision only, activates the CollisionMedium of an object tagged "Midium"; later
 * collisions do nothing.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour
{
	private bool isFirstTouch;

	private void OnCollisionEnter(Collision collision)
	{
		if (isFirstTouch)
		{
			return;
		}
		isFirstTouch = true;
		if (collision.gameObject.CompareTag("Midium"))
		{
			CollisionMedium medium = collision.gameObject.GetComponent<CollisionMedium>();
			if (medium != null)
			{
				medium.Active();
			}
		}
	}
}
