/*
 * Spins the object every frame about its local axes, at angle times speed degrees per second.
 */
using SolroTix;
using UnityEngine;

public class RotateTransform : MonoBehaviour
{
    [SerializeField]
    private Vector3 angle;
    [SerializeField]
    private float speed;

    // Update is called once per frame
    void Update()
    {
        transform.localRotation *= Quaternion.Euler(angle * Time.deltaTime * speed);
    }
}
