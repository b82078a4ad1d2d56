using System.Collections;
using System.Linq;
using UnityEngine;

public static class EntityUtilities
{
    /// <summary>
    /// Waits while nothing but the entity itself lies within a unit below it, at most timeOut seconds.
    /// </summary>
    public static IEnumerator WhileIsNotOnGround(GameObject entity, float timeOut)
    {
        for (float time = 0f; time < timeOut && !IsOnGround(entity); time += Time.deltaTime)
            yield return null;
    }

    private static bool IsOnGround(GameObject entity)
    {
        return Physics.RaycastAll(entity.transform.position, Vector3.down, 1f).Any(hit => !hit.transform.IsChildOf(entity.transform));
    }
}
