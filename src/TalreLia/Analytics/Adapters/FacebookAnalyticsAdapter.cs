/*
 * Sends events to the Facebook SDK, renaming event and parameter names found in the static maps
 * and passing unknown names through unchanged. When the key's main parameter maps to a summed
 * name, its value goes to FB.LogAppEvent as the numeric value to sum. Otherwise only the parameter
 * dictionary is sent.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

namespace TalreLia.Analytics.Adapters
{
    public class FacebookAnalyticsAdapter : FilteredAnalyticsAdapter
    {
        private static readonly Dictionary<string, string> EventNameMap;
        private static readonly Dictionary<string, string> ParameterNameMap;
        private static readonly HashSet<string> ParamToSum;

        /// <summary>
        /// Facebook's own names for the events and parameters it knows; "_valueToSum" is summed.
        /// </summary>
        static FacebookAnalyticsAdapter()
        {
            EventNameMap = new Dictionary<string, string>
            {
                { DefaultEventKeys.EventName.CompleteTutorial, "fb_mobile_tutorial_completion" },
                { DefaultEventKeys.EventName.UnlockAchievement, "fb_mobile_achievement_unlocked" },
                { DefaultEventKeys.EventName.EndStage, "fb_mobile_level_achieved" },
                { DefaultEventKeys.EventName.PaidAdRevenue, "AdImpression" },
            };
            ParameterNameMap = new Dictionary<string, string>
            {
                { DefaultEventKeys.ParameterName.Success, "fb_success" },
                { DefaultEventKeys.ParameterName.StageName, "fb_level" },
                { DefaultEventKeys.ParameterName.CurrencyCode, "fb_currency" },
                { DefaultEventKeys.ParameterName.Value, "_valueToSum" },
            };
            ParamToSum = new HashSet<string> { "_valueToSum" };
        }

        /// <summary>
        /// Returns the existing FacebookAdapter.Instance instead of building a new adapter with
        /// filters here.
        /// </summary>
        public static FacebookAnalyticsAdapter CreateDefault() { return FacebookAdapter.Instance; }

        private string MapName(Dictionary<string, string> map, string origin) { return map.TryGetValue(origin, out var name) ? name : origin; }

        protected override void Send(IEventKey eventKey, params object[] parameters)
        {
            var parameterNames = eventKey.ParameterNames;
            var eventName = MapName(EventNameMap, eventKey.EventName);

            var param = new Dictionary<string, object>();
            // Parameters are paired by position with ParameterNames, up to ParameterCount, and two
            // names mapping to the same Facebook name make Add throw. Example: EndStage with
            // StageName "forest" yields event "fb_mobile_level_achieved" with {"fb_level":
            // "forest"}.
            for (var i = 0; i < eventKey.ParameterCount; i++)
            {
                var paramName = MapName(ParameterNameMap, parameterNames[i]);
                param.Add(paramName, parameters[i]);
            }

            // An index of -1 means the key has no main parameter. For a key whose main parameter
            // is Value, with 1.5 passed there, the name maps to "_valueToSum", so LogAppEvent gets
            // 1.5f as its sum and the dictionary still carries the same entry.
            if (eventKey.MainParamIndex != -1)
            {
                var toSumParamName = MapName(ParameterNameMap, parameterNames[eventKey.MainParamIndex]);
                if (ParamToSum.Contains(toSumParamName))
                {
                    // Any number is converted, so an int or double revenue is summed as well.
                    var toSumValue = Convert.ToSingle(parameters[eventKey.MainParamIndex]);
                    FB.LogAppEvent(eventName, toSumValue, param);
                    return;
                }
            }

            FB.LogAppEvent(eventName, parameters: param);
        }
    }
}
