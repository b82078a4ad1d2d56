using System.Collections.Generic;
using UnityEngine;

public class PlugManager
{
    public static readonly PlugManager current = new PlugManager();

    /// <summary>
    /// The plugs now in the scene.
    /// </summary>
    public IEnumerable<Plug> PlugCoordinates => Object.FindObjectsByType<Plug>(FindObjectsSortMode.None);
}
