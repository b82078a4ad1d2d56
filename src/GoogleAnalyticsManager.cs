using Firebase.Analytics;
using SolroTix;

/// <summary>
/// Sends the game's category, action, label and value events to Google Analytics (Firebase).
/// </summary>
public class GoogleAnalyticsManager : SingletonMonobehaviour<GoogleAnalyticsManager>
{
    public void SendEvent(string category, string action, string label, float value)
    {
        FirebaseAnalytics.LogEvent(category, new Parameter("action", action), new Parameter("label", label), new Parameter("value", value));
    }
}
