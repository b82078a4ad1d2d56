/*
 * Inspector attribute that carries an upper bound as a float.
 */
using UnityEngine;

namespace TalreLia.Attributes
{
    public class Max : PropertyAttribute
    {
        public float max;

        public Max( float max )
        {
            this.max = max;
        }
    }
}
