/*
 * Inspector attribute that carries a lower bound as a float.
 */
using UnityEngine;

namespace TalreLia.Attributes
{
    public class Min : PropertyAttribute
    {
        public float min;

        public Min( float min )
        {
            this.min = min;
        }
    }
}
