using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TalreLia.Analytics.Adapters
{
    public abstract class FilteredAnalyticsAdapter : AnalyticsAdapter
    {
        public List<EventKeyFilter> filters = new List<EventKeyFilter>();

        public FilteredAnalyticsAdapter() { }

        public FilteredAnalyticsAdapter(List<EventKeyFilter> filters) { this.filters = filters; }

        public void AddFilter(params EventKeyFilter[] filters) { this.filters.AddRange(filters); }

        /// <summary>
        /// This is called only for events the filters accept. Subclasses do the actual forwarding
        /// here.
        /// </summary>
        protected abstract void Send(IEventKey eventKey, params object[] parameters);

        /// <summary>
        /// The bool result reports whether the event was sent: it is when any filter accepts its key.
        /// </summary>
        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters)
        {
            if (!filters.Any(filter => filter.IsTargetEventKey(eventKey)))
                return false;
            Send(eventKey, parameters);
            return true;
        }
    }
}
