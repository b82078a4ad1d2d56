using System;

namespace TalreLia.Analytics
{
    /// <summary>
    /// One descriptor per event; T is the type of the single parameter. EventName, ParameterNames
    /// and ParameterTypes can only be set inside this class, while MainParamIndex can be changed by
    /// any caller.
    /// </summary>
    public class EventKey<T> : IEventKey
    {
        public string EventName { get; private set; }
        /// <summary>
        /// ParameterCount is computed from ParameterTypes on every read, so it throws while
        /// ParameterTypes is still null. ParameterNames is expected to have the same length.
        /// </summary>
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        /// <summary>
        /// MainParamIndex is a zero-based position into ParameterNames and ParameterTypes. Nothing
        /// here checks it, so it must stay below ParameterCount.
        /// </summary>
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4, T5> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3, T4, T5, T6> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    /// <summary>
    /// This is the seven-parameter variant and the largest one. An event with more parameters needs
    /// another class in this pattern.
    /// </summary>
    public class EventKey<T, T2, T3, T4, T5, T6, T7> : IEventKey
    {
        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
}
