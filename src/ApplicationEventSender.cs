using TalreLia.Analytics;

/// <summary>
/// Sends the game's events to the analytics services.
/// </summary>
public class ApplicationEventSender
{
    public void SendEvent(string key, params EventParameter[] parameters)
    {
        AnalyticsManager.Default.LogEvent(key, parameters);
    }
}
