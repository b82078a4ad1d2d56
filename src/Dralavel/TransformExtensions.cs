/*
 * Tells whether a transform has at least one child.
 */
using UnityEngine;

namespace Dralavel
{
    public static class TransformExtensions
    {
        public static bool HasChildren(this Transform transform)
        {
            return transform.childCount > 0;
        }
    }
}
