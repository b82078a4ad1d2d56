using UnityEngine;

namespace QUAVABEX.API
{
    /// <summary>
    /// Where the game's analytics come from: the category names this app in tracking links.
    /// </summary>
    public class AnalyticsSender
    {
        public static AnalyticsSender Instance { get; } = new AnalyticsSender();

        public string Category => Application.productName;
    }
}
