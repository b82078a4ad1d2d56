namespace TalreLia.Ads
{
    /// <summary>
    ///  Types of ads available.
    /// </summary>
    public enum AdType
    {
        Interstitial = 0,
        Rewarded = 1,
        Banner = 2,
    }
}
