namespace TalreLia.Analytics
{
    /// <summary>
    /// An analytics service that AnalyticsManager can hold; only AnalyticsAdapter ones are kept.
    /// </summary>
    public interface IAdapter
    {
    }
}
