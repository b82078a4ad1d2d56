using System;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Parameters are matched to names by index, so ParameterNames needs at least ParameterCount
    /// entries, one for each value passed with the event.
    /// </summary>
    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount { get; }
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        /// <summary>
        /// The Facebook adapter treats -1 as "no main parameter". Any other value must be a valid
        /// index into ParameterNames and into the sent parameters.
        /// </summary>
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8, T9> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount { get; }
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8, T9, T10> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount { get; }
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
}
