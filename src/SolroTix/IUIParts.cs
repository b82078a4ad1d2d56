/*
 * Contract for UI elements whose color and alpha can be read and set.
 */
using UnityEngine;

namespace SolroTix
{
    public interface IUIParts
    {
        Color Color { get; set; }
        float Alpha { get; set; }
    }
}
