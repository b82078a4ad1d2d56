/*
 * Touch states: none, began, touching and ended.
 */
namespace SolroTix
{
    public enum TouchInfo
    {
        None,
        Began,
        Touching,
        Ended
    }
}
