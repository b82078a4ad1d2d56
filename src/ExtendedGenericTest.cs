/*
 * Unity asset type, creatable from the Create menu, that serializes one ChildClass whose inherited
 * Vector2 list carries [OneLine].
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public partial class ExtendedGenericTest : ScriptableObject
{
    [System.Serializable]
    public abstract class BaseClass<T>
    {
        [OneLine]
        public List<T> list;
    }

    [SerializeField]
    private ChildClass root;

    /// <summary>
    /// The abstract generic base can't be instantiated, so this concrete Vector2 subclass serves as
    /// the field's type.
    /// </summary>
    [System.Serializable]
    public class ChildClass : BaseClass<Vector2>
    {
    }
}
