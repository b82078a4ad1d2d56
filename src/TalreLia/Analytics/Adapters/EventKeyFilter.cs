/*
 * Small predicates over IEventKey that adapters combine to decide which events they send. Names,
 * exact keys and parameter counts are tested directly, while Not and And wrap other filters so
 * they nest into larger rules.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalreLia.Analytics.Adapters
{
    /*
     * 様々な場所で定義される IEventKey から、コールバックが必要な物を間接的に判断するためのインターフェース
     */
    public interface EventKeyFilter
    {
        bool IsTargetEventKey(IEventKey eventKey);
    }

    public static class EventKeyFilterExtensions
    {
        /// <summary>
        /// Each call makes a new two-member AndFilter, so chained And calls nest rather than extend
        /// one list.
        /// </summary>
        public static EventKeyFilter And(this EventKeyFilter f1, EventKeyFilter f2) { return new AndFilter().AddFilter(f1).AddFilter(f2); }
        public static EventKeyFilter Not(this EventKeyFilter f) { return new NotFilter(f); }
    }
    
    public class NotFilter : EventKeyFilter
    {
        private EventKeyFilter inner;
        public EventKeyFilter Inner => inner;

        public NotFilter(EventKeyFilter inner) { this.inner = inner; }

        public bool IsTargetEventKey(IEventKey eventKey) { return !inner.IsTargetEventKey(eventKey); }
    }

    public class AndFilter : EventKeyFilter
    {
        private List<EventKeyFilter> filters = new List<EventKeyFilter>();

        public AndFilter AddFilter(EventKeyFilter filter) { filters.Add(filter); return this; }

        /// <summary>
        /// With no filters added, All on the empty list makes this accept every key.
        /// </summary>
        public bool IsTargetEventKey(IEventKey eventKey) { return filters.All(f => f.IsTargetEventKey(eventKey)); }
    }

    public class AllFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return true; }
    }

    public class ZeroArgFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return eventKey.ParameterCount == 0; }
    }

    public class OneArgFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return eventKey.ParameterCount == 1; }
    }

    public class EventNameFilter : EventKeyFilter
    {
        private HashSet<string> eventNames;

        /// <summary>
        /// Names are compared with the default case-sensitive string equality, and duplicates in
        /// the input collapse.
        /// </summary>
        public EventNameFilter(IEnumerable<string> eventNames) { this.eventNames = new HashSet<string>(eventNames); }

        public bool IsTargetEventKey(IEventKey eventKey) { return eventNames.Contains(eventKey.EventName); }
    }
    
    public class EventKeyListFilter : EventKeyFilter {
        private HashSet<IEventKey> eventKeys;

        /// <summary>
        /// Keys are matched through their own Equals and GetHashCode, so separate instances match
        /// only if the key type defines equality between them.
        /// </summary>
        public EventKeyListFilter(params IEventKey[] eventKeys) { this.eventKeys = new HashSet<IEventKey>(eventKeys); }

        public bool IsTargetEventKey(IEventKey eventKey) { return eventKeys.Contains(eventKey); }
    }
}
