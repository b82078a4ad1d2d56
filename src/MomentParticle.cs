using UnityEngine;

/// <summary>
/// A particle effect that the clear point gauge keeps beside its images.
/// </summary>
public class MomentParticle : MonoBehaviour
{
}
