/*
 * Shared direction, axis and sign enums; Axis and Sign give explicit values starting at zero.
 */
using UnityEngine;

namespace SolroTix
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
        Foward,
        Back,
        Center
    }

    public enum Axis { X = 0, Y = 1, Z = 2 }

    public enum Sign { Plus = 0, Minus = 1 }

}
