using UnityEngine;

public static class GameObjectExtention
{
    /// <summary>
    /// The event object of that name under an event manager object, active or not; null if it has none.
    /// </summary>
    public static GameObject GetEventObject(this GameObject eventManager, string name)
    {
        return eventManager.transform.Find(name)?.gameObject;
    }
}
