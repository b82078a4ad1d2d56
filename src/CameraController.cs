using UnityEngine;

/// <summary>
/// The game camera, as GamePlayManager.CameraCompo; the first tutorial waits for it to turn.
/// </summary>
public class CameraController : MonoBehaviour
{
    public float rotationY => transform.eulerAngles.y;
}
