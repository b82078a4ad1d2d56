/*
 * Copies the target's position onto this object on every physics step; while no target is set,
 * nothing moves.
 */
using UnityEngine;

public class SyncTransform : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    private void FixedUpdate()
    {
        if (!target)
        {
            return;
        }

        transform.position = target.position;
    }
}
