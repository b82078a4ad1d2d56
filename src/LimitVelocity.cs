/*
 * Caps the Rigidbody's speed at maxPower each LateUpdate while keeping its direction: a velocity
 * of (6, 8, 0) with maxPower 5 becomes (3, 4, 0).
 */
using UnityEngine;

public class LimitVelocity : MonoBehaviour
{
    [SerializeField]
    private float maxPower;

    private Rigidbody body;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    void LateUpdate()
    {
        if (body.velocity.magnitude > maxPower)
        {
            body.velocity = body.velocity.normalized * maxPower;
        }
    }
}
