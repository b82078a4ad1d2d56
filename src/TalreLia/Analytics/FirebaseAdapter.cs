/*
 * Forwards analytics events to Firebase Analytics through one shared instance. EnableAnalytics
 * turns collection on or off and starts Firebase's dependency check. Only an Available result
 * marks the adapter Initialized and raises InitEvent, on the main thread. Until then _SendEvent
 * sends nothing and returns false. Each parameter value is converted on its own: int and long
 * become long, float, double and decimal become double, and anything else becomes its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Sends events to Firebase Analytics once its dependencies are checked, under names the
    /// EventKeyValidator has made valid.
    /// </summary>
    public class FirebaseAdapter : AnalyticsAdapter
    {
        public static FirebaseAdapter Instance { get; } = new FirebaseAdapter();

        public bool Initialized { get; private set; }

        public event Action InitEvent;

        public void EnableAnalytics(bool active)
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(active);
            // Every call starts a new check, so calling this a second time can raise InitEvent
            // again.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
            {
                if (task.Result != DependencyStatus.Available)
                    return;
                Initialized = true;
                InitEvent?.Invoke();
            });
        }

        public void SendEvent(string name, Dictionary<string, object> parameters)
        {
            FirebaseAnalytics.LogEvent(name, parameters.Select(p => ToParameter(p.Key, p.Value)).ToArray());
        }

        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters)
        {
            if (!Initialized)
                return false;
            SendEvent(EventKeyValidator.Validate(eventKey.EventName).validName, ToParameters(eventKey, parameters));
            return true;
        }

        private static Parameter ToParameter(string name, object value)
        {
            switch (value)
            {
                case int _:
                case long _:
                    return new Parameter(name, Convert.ToInt64(value));
                case float _:
                case double _:
                case decimal _:
                    return new Parameter(name, Convert.ToDouble(value));
                default:
                    // A null value gives a text parameter holding null, and true becomes "True".
                    return new Parameter(name, value?.ToString());
            }
        }
    }
}
