namespace SolroTix
{
    /// <summary>
    /// Names of the adjustment values (IAdjustmentValue.Name); the game defines none.
    /// </summary>
    public enum AdjustmentValueName
    {
    }
}
