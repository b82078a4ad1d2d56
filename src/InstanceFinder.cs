using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects of a type in the scene, shown or hidden.
/// </summary>
public static class InstanceFinder<T> where T : Object
{
    public static IEnumerable<T> Instances => Object.FindObjectsOfType<T>(true);
}
