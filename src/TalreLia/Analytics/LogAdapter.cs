/*
 * Prints each event and its named parameters as one debug log line, and always reports success.
 */
using System.Linq;
using UnityEngine;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Writes each event to the debug log.
    /// </summary>
    public class LogAdapter : AnalyticsAdapter
    {
        public static LogAdapter Instance { get; } = new LogAdapter();

        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters)
        {
            var named = ToParameters(eventKey, parameters).Select(p => p.Key + "=" + p.Value);
            // With no parameters the line would end in a space after the event name; TrimEnd drops
            // it.
            Debug.Log(("[Analytics] " + eventKey.EventName + " " + string.Join(", ", named)).TrimEnd());
            return true;
        }
    }
}
