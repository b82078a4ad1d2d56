using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a plug may be joined to in place of hanging loose: its gadget reports here when it is switched
/// on or off (and hides the loose plug while it runs); the controller keeps which of its gadgets run.
/// </summary>
public class PlugController : MonoBehaviour
{
    public readonly List<NoBatteryObject> RunningObjects = new List<NoBatteryObject>();

    public void OnConnected(NoBatteryObject obj)
    {
        if (!RunningObjects.Contains(obj))
            RunningObjects.Add(obj);
    }

    public void OnDisconnected(NoBatteryObject obj)
    {
        RunningObjects.Remove(obj);
    }
}
