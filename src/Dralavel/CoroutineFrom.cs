namespace Dralavel
{
    /// <summary>
    /// What a part's linked coroutine changes; a new one of the same kind replaces the running one.
    /// </summary>
    public enum CoroutineFrom
    {
        SCALE,
        POS,
        BTN_COLOR,
    }
}
