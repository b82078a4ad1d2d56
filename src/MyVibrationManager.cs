using UnityEngine;

/// <summary>
/// Shakes an object around the place where it stood when Init was called.
/// </summary>
public class MyVibrationManager
{
    private Transform target;

    private Vector3 origin;

    public void Init(GameObject gameObject)
    {
        target = gameObject.transform;
        origin = target.localPosition;
    }

    /// <summary>
    /// Moves the object up to strength units from its place; 0 puts it back.
    /// </summary>
    public void ApplyVibration(float strength)
    {
        target.localPosition = origin + (Vector3)(Random.insideUnitCircle * strength);
    }
}
