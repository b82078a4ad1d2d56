using System;

namespace TalreLia
{
    /// <summary>
    /// Thrown by a switch that has met a value none of its cases can hold.
    /// </summary>
    public class ImpossibleSwitchCaseException : Exception
    {
    }
}
