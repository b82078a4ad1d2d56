/*
 * Creatable asset that serializes one nested object, whose Vector2 list field is declared on an
 * abstract base class rather than on the nested class itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ExtendedClassTest
/// </summary>
[CreateAssetMenu]
public class ExtendedClassTest : ScriptableObject
{
    [SerializeField] NestedClass root;

    [System.Serializable]
    public class NestedClass : BaseClass
    {

    }

    [System.Serializable]
    public abstract class BaseClass
    {
        [OneLine] public List<Vector2> list;
    }
}
