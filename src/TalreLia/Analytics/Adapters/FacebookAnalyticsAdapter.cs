using System.Collections.Generic;
using Facebook.Unity;

namespace TalreLia.Analytics.Adapters
{
    public class FacebookAnalyticsAdapter : FilteredAnalyticsAdapter
    {
        private static readonly Dictionary<string, string> EventNameMap;
        private static readonly Dictionary<string, string> ParameterNameMap;
        private static readonly HashSet<string> ParamToSum;

        public static FacebookAnalyticsAdapter CreateDefault() { return null; }

        private string MapName(Dictionary<string, string> map, string origin) { return null; }

        /// <summary>
        /// parameters must have at least eventKey.ParameterCount entries, or the indexing below
        /// throws.
        /// </summary>
        protected override void Send(IEventKey eventKey, params object[] parameters)
        {
            var parameterNames = eventKey.ParameterNames;
            var eventName = MapName(EventNameMap, eventKey.EventName);

            var param = new Dictionary<string, object>();
            for (var i = 0; i < eventKey.ParameterCount; i++)
            {
                var paramName = MapName(ParameterNameMap, parameterNames[i]);
                // Dictionary.Add throws if two parameter names map to the same Facebook name.
                param.Add(paramName, parameters[i]);
            }

            // -1 means there is no main parameter, so the event is logged without a value to sum.
            if (eventKey.MainParamIndex != -1)
            {
                var toSumParamName = MapName(ParameterNameMap, parameterNames[eventKey.MainParamIndex]);
                if (ParamToSum.Contains(toSumParamName))
                {
                    // This is an unboxing cast, so the main parameter must be boxed as a float. A
                    // boxed int or double here throws InvalidCastException.
                    var toSumValue = (float)parameters[eventKey.MainParamIndex];
                    // Facebook aggregates the value to sum separately from the parameters, and the
                    // main value also stays in param.
                    FB.LogAppEvent(eventName, toSumValue, param);
                    return;
                }
            }

            FB.LogAppEvent(eventName, parameters: param);
        }
    }
}
