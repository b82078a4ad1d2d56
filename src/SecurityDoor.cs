using UnityEngine;

/// <summary>
/// The closed door of stage 0; StageGenerator hides one of its parts per stage variant.
/// </summary>
public class SecurityDoor : MonoBehaviour
{
    // Read on use, since the door may still be inactive when the stage is built.
    public Renderer[] renderersInChildren => GetComponentsInChildren<Renderer>(true);
}
