/*
 * Names two header modes, None and Short, for OneLine.
 */
using UnityEngine;

namespace OneLine
{
    public enum LineHeader
    {
        None,
        Short,
    }
}
