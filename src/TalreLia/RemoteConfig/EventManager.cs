using System;
using System.Collections.Generic;

namespace TalreLia.RemoteConfig
{
    /// <summary>
    /// Listeners by event name.
    /// </summary>
    public class EventManager
    {
        public static readonly EventManager instance = new EventManager();

        private readonly Dictionary<string, Action> events = new Dictionary<string, Action>();

        /// <summary>
        /// The event's listeners together; null when it has none.
        /// </summary>
        public Action GetEvent(string name)
        {
            return events.TryGetValue(name, out var action) ? action : null;
        }

        public void AddEvent(string name, Action action)
        {
            events[name] = GetEvent(name) + action;
        }
    }
}
