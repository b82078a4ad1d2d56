using System.Collections.Generic;
using SolroTix;
using UnityEngine;

/// <summary>
/// Hands out copies of its original: a copy that was put away (made inactive) is used again, else a
/// new one is made under the pool.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    [SerializeField]
    private PoolMonoBehaviour original;

    private readonly List<PoolMonoBehaviour> objects = new List<PoolMonoBehaviour>();

    public PoolMonoBehaviour GetObject()
    {
        var obj = objects.Find(o => o && !o.gameObject.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(original, transform);
            objects.Add(obj);
        }
        obj.gameObject.SetActive(true);
        return obj;
    }
}
