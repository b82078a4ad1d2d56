// Stand-in for the Firebase Unity SDK's Analytics (Firebase.Analytics): keeps the events it is told and prints
// them, the user id and user properties too. No network. Not Firebase's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue) : this(parameterName, (object)parameterValue) { }
        public Parameter(string parameterName, long parameterValue) : this(parameterName, (object)parameterValue) { }
        public Parameter(string parameterName, double parameterValue) : this(parameterName, (object)parameterValue) { }
        private Parameter(string name, object value) { Name = name; Value = value; }

        public string Name { get; }
        public object Value { get; }
        public override string ToString() => $"{Name}={Value}";
    }

    public static class FirebaseAnalytics
    {
        public const string EventAdImpression = "ad_impression";
        public const string ParameterAdFormat = "ad_format";
        public const string ParameterAdPlatform = "ad_platform";
        public const string ParameterAdUnitName = "ad_unit_name";
        public const string ParameterCurrency = "currency";
        public const string ParameterLevel = "level";
        public const string ParameterLevelName = "level_name";
        public const string ParameterValue = "value";

        /// <summary>The events logged while collection was on, oldest first.</summary>
        public static List<(string Name, Parameter[] Parameters)> LoggedEvents { get; } = new List<(string, Parameter[])>();
        public static bool CollectionEnabled { get; private set; } = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            CollectionEnabled = enabled;
            Console.WriteLine($"[firebase] analytics collection {(enabled ? "on" : "off")}");
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (!CollectionEnabled)
                return;
            LoggedEvents.Add((name, parameters));
            Console.WriteLine($"[firebase] event {name} {string.Join(", ", parameters.Select(p => p.ToString()))}".TrimEnd());
        }

        /// <summary>
        /// Only prints the id, unlike Firebase, which keeps it as the user id for the events that
        /// follow.
        /// </summary>
        public static void SetUserId(string userId) => Console.WriteLine($"[firebase] user id {userId}");

        /// <summary>
        /// This only prints as well, where Firebase sets the property on the user for the events
        /// that follow.
        /// </summary>
        public static void SetUserProperty(string name, string property) => Console.WriteLine($"[firebase] user property {name}={property}");
    }
}
