using System.Collections.Generic;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Sends events, described by their keys, to one analytics service (or to several, as
    /// AnalyticsManager does).
    /// </summary>
    public abstract class AnalyticsAdapter : IAdapter
    {
        /// <summary>
        /// The parameters follow the key's ParameterNames in order. True when the event was sent.
        /// </summary>
        public bool SendEvent(IEventKey eventKey, params object[] parameters)
        {
            return _SendEvent(eventKey, parameters);
        }

        protected internal abstract bool _SendEvent(IEventKey eventKey, params object[] parameters);

        /// <summary>
        /// Pairs the key's parameter names with the values sent.
        /// </summary>
        protected static Dictionary<string, object> ToParameters(IEventKey eventKey, object[] parameters)
        {
            var named = new Dictionary<string, object>();
            for (var i = 0; i < eventKey.ParameterCount; i++)
                named[eventKey.ParameterNames[i]] = parameters[i];
            if (eventKey is UserDataEventKey userData)
                foreach (var parameter in userData.CustomParameters.Values)
                    named[parameter.Key] = parameter.Value;
            return named;
        }
    }
}
