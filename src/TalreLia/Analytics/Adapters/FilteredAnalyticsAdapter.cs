using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.Analytics.Adapters
{
    public abstract class FilteredAnalyticsAdapter : AnalyticsAdapter
    {
        public List<EventKeyFilter> filters;

        public FilteredAnalyticsAdapter() { }

        public FilteredAnalyticsAdapter(List<EventKeyFilter> filters) { }

        public void AddFilter(params EventKeyFilter[] filters) { }

        /// <summary>
        /// This is called only for events the filters accept. Subclasses do the actual forwarding
        /// here.
        /// </summary>
        protected abstract void Send(IEventKey eventKey, params object[] parameters);

        /// <summary>
        /// The bool result reports whether the event was sent.
        /// </summary>
        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters) { return false; }
    }
}
