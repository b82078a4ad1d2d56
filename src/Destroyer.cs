using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object a laser destroys where its beam lands, with its effect at that point.
/// </summary>
public class Destroyer : MonoBehaviour
{
    /// <summary>
    /// The destroyers the beam has destroyed.
    /// </summary>
    public static readonly List<Destroyer> objects = new List<Destroyer>();

    [SerializeField]
    private GameObject effect;

    public void Destroy(RaycastHit hit, bool useEffect)
    {
        objects.Add(this);
        if (useEffect)
            Instantiate(effect, hit.point, Quaternion.identity);
        Object.Destroy(gameObject);
    }
}
