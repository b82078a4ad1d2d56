namespace TalreLia.Ads
{
    /// <summary>
    /// Types of ad mediation available.
    /// </summary>
    public enum AdMediationType
    {
        /// <summary>
        /// Values are explicit, so reordering members never changes their numbers.
        /// </summary>
        Dummy = -1,
        MopubWaterfall = 0,
        ApplovinMax = 10,
        IronsouceWaterfall = 20,
        AdmobOpenbidding = 30,
    }
}
