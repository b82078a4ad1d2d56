using SolroTix;
using UnityEngine;

/// <summary>
/// The speed the stage's animated replicas play at.
/// </summary>
public class ReplicaSpeedController : SingletonMonobehaviour<ReplicaSpeedController>
{
    [SerializeField]
    private float currentSpeed = 1f;

    public float CurrentSpeed => currentSpeed;
}
