/*
 * Forwards analytics events to Adjust. The default adapter only accepts event names for which
 * AdjustEventManager lists an id. Each sent event is dispatched on the main thread with the token
 * looked up for its name.
 */
namespace TalreLia.Analytics.Adapters {
    using System.Linq;
    using UnityEngine;

    public class AdjustAnalyticsAdapter : FilteredAnalyticsAdapter {
        /// <summary>
        /// Sends only the events that AdjustEventManager has a token for.
        /// </summary>
        public static AdjustAnalyticsAdapter CreateDefault() {
            var adapter = new AdjustAnalyticsAdapter();
            adapter.AddFilter(new EventNameFilter(AdjustEventManager.Instance.GetIds()));
            return adapter;
        }

        protected override void Send(IEventKey eventKey, params object[] parameters) {
            var token = AdjustEventManager.Instance.GetToken(eventKey.EventName);
            // Values become strings and a null value stays null; a repeated parameter key makes
            // ToDictionary throw.
            var callbackParameters = ToParameters(eventKey, parameters).ToDictionary(p => p.Key, p => p.Value?.ToString());
            Analytics.TaskRunner.RunOnMainThread(() => AdjustObject.Instance.SendEvent(token, callbackParameters));
        }
    }
}
