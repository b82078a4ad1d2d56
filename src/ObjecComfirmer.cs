using UnityEngine;

/// <summary>
/// Marker that Plug adds to its own object.
/// </summary>
public class ObjecComfirmer : MonoBehaviour
{
}
