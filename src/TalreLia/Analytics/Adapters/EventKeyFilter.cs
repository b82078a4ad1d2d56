using System.Collections.Generic;

namespace TalreLia.Analytics.Adapters
{
    /// <summary>
    /// These helpers let filters be combined, so one adapter's rule can be built from the simple
    /// filters below.
    /// </summary>
    public static class EventKeyFilterExtensions
    {
        public static EventKeyFilter And(this EventKeyFilter f1, EventKeyFilter f2) { return null; }
        public static EventKeyFilter Not(this EventKeyFilter f) { return null; }
    }
    
    /// <summary>
    /// A NotFilter wraps one inner filter, which Inner exposes.
    /// </summary>
    public class NotFilter : EventKeyFilter
    {
        private EventKeyFilter inner;
        public EventKeyFilter Inner { get; }

        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }

    /// <summary>
    /// An AndFilter holds a list of filters, and AddFilter returns the AndFilter so calls can be
    /// chained.
    /// </summary>
    public class AndFilter : EventKeyFilter
    {
        private List<EventKeyFilter> filters;

        public AndFilter AddFilter(EventKeyFilter filter) { return null; }

        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }

    public class AllFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }

    public class ZeroArgFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }

    public class OneArgFilter : EventKeyFilter
    {
        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }

    public class EventNameFilter : EventKeyFilter
    {
        private HashSet<string> eventNames;

        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }
    
    /// <summary>
    /// This filter matches by the key objects in the set, while EventNameFilter matches by name
    /// string.
    /// </summary>
    public class EventKeyListFilter : EventKeyFilter {
        private HashSet<IEventKey> eventNames;

        public bool IsTargetEventKey(IEventKey eventKey) { return false; }
    }
}
