// Stand-in for the OneLine inspector library (an editor drawer that lays a field out on one line). Not its code:
// the attributes only mark fields; with no editor they draw nothing.
using UnityEngine;

/// <summary>
/// Draws the field on one line. In the global namespace: the game's global files name it without
/// a using, where `OneLine` alone would be the library's namespace.
/// </summary>
public class OneLineAttribute : PropertyAttribute
{
}

namespace OneLine
{
    /// <summary>Draws a separator with its text above the field.</summary>
    public class SeparatorAttribute : PropertyAttribute
    {
        public readonly string Text;

        public SeparatorAttribute(string text)
        {
            Text = text;
        }
    }
}
