/*
 * Sets the animator's move speed and matches playback to the current replica speed.
 */
using UnityEngine;

public class RatAnimator : MonoBehaviour
{
	[SerializeField]
	private Animator anim;

	public void SetMoveSpeed(float speed)
	{
		anim.SetFloat("MoveSpeed", speed);
		anim.speed = ReplicaSpeedController.Instance.CurrentSpeed;
	}
}
