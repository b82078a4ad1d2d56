/// <summary>
/// Whether destructions show their effects.
/// </summary>
public static class UseEffect
{
    public static bool IsUse { get; set; } = true;

    public static bool GetUseEffect()
    {
        return IsUse;
    }
}
