using UnityEngine;

/// <summary>
/// The camera's shake effect, reached through MyEffector.
/// </summary>
public class CameraShake : MonoBehaviour
{
}
