using UnityEngine;

public class ObjectManager
{
    public static ObjectManager Current { get; } = new ObjectManager();

    /// <summary>
    /// The first food on foodLayer along direction within distance, or null.
    /// </summary>
    public GameObject SearchNearbyFood(Vector3 origin, Vector3 direction, float distance, LayerMask foodLayer)
    {
        if (Physics.Raycast(origin, direction, out RaycastHit hit, distance, foodLayer))
            return hit.collider.gameObject;
        return null;
    }
}
