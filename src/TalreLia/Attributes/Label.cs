using UnityEngine;

namespace TalreLia.Attributes
{
    /// <summary>
    /// Changes the name displayed in the inspector.
    /// </summary>
    public class Label : PropertyAttribute
    {
        /// <summary>
        /// Public so a property drawer can read the text it displays.
        /// </summary>
        public string label;

        public Label( string label )
        {
            this.label = label;
        }
    }
}
