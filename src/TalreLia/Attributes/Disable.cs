using UnityEngine;

namespace TalreLia.Attributes
{
    /// <summary>
    /// Shows a field read-only in the inspector.
    /// </summary>
    public class DisableAttribute : PropertyAttribute
    {
    }
}
