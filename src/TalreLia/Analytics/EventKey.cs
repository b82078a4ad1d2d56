/*
 * Defines the key objects that describe an analytics event: its name, the names of its parameters,
 * and a Type array built from the generic arguments, so parameter types are known at run time. The
 * non-generic class covers events with no parameters. The generic classes cover one to ten
 * parameters; each stores the names passed to its constructor and one Type per type argument.
 * Names and types pair up by position. After construction, MainParamIndex is the only property
 * that can change, because the others have private setters.
 */
using System;

namespace TalreLia.Analytics
{
    public class EventKey : IEventKey
    {
        /// <summary>
        /// Sets empty arrays rather than leaving nulls, so code reading ParameterNames or
        /// ParameterTypes on a parameterless key gets length 0.
        /// </summary>
        public EventKey(string eventName)
        {
            EventName = eventName;
            ParameterNames = new string[0];
            ParameterTypes = new System.Type[0];
            // -1 marks the absence of any parameter. The generic classes never set this field, so
            // it keeps the int default of 0 there.
            MainParamIndex = -1;
        }

        public string EventName
        {
            get;
            private set;
        }

        /// <summary>
        /// Key returns the event name. Only this class and EventKey&lt;T&gt; define it.
        /// </summary>
        public string Key => EventName;

        /// <summary>
        /// Always 0, whatever ParameterTypes holds.
        /// </summary>
        public int ParameterCount
        {
            get
            {
                return 0;
            }
        }

        public string[] ParameterNames
        {
            get;
            private set;
        }

        public System.Type[] ParameterTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Has a public setter. The keys in DefaultEventKeys are shared static instances, so a
        /// value set through one reference is seen by every user of that key.
        /// </summary>
        public int MainParamIndex
        {
            get;
            set;
        }
    }

    public class EventKey<T> : IEventKey
    {
        /// <summary>
        /// params lets callers list the names inline; passing none gives an empty array. Nothing
        /// here checks that exactly one name was given.
        /// </summary>
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // Records the type argument at run time: EventKey<int> gives { typeof(int) }.
            ParameterTypes = new[] { typeof(T) };
        }

        public string EventName { get; private set; }
        public string Key => EventName;
        /// <summary>
        /// Returns the first name. It throws IndexOutOfRangeException when the key was built with
        /// no parameter names.
        /// </summary>
        public string Parameter => ParameterNames[0];
        /// <summary>
        /// ParameterCount is computed from ParameterTypes, one per type argument.
        /// ParameterNames is expected to have the same length.
        /// </summary>
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        /// <summary>
        /// The constructor does not set this, so it starts at 0.
        /// </summary>
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // Types are stored in type-argument order, and ParameterNames[i] names
            // ParameterTypes[i]. For example, EndStageKey pairs "stage_name" with string and
            // "clear" with bool.
            ParameterTypes = new[] { typeof(T), typeof(T2) };
        }

        public string EventName { get; private set; }
        /// <summary>
        /// The count comes from the type arguments (2 here), not from ParameterNames. From this
        /// class up there is no Key or Parameter property.
        /// </summary>
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // PostStageScoreKey uses this shape: string, long, int.
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // PaidAdRevenue uses this four-argument form: double, then three strings.
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4, T5> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // Same construction as the smaller variants, with five Type entries.
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3, T4, T5, T6> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    /// <summary>
    /// This is the seven-parameter variant; the ten-parameter one below is the largest. An event with more parameters needs
    /// another class in this pattern.
    /// </summary>
    public class EventKey<T, T2, T3, T4, T5, T6, T7> : IEventKey
    {
        /// <summary>
        /// Same construction as the smaller variants, with seven Type entries.
        /// </summary>
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6), typeof(T7) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6), typeof(T7), typeof(T8) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }

    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8, T9> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6), typeof(T7), typeof(T8), typeof(T9) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
    
    public class EventKey<T, T2, T3, T4, T5, T6, T7, T8, T9, T10> : IEventKey
    {
        public EventKey(string eventName, params string[] parameterNames)
        {
            EventName = eventName;
            ParameterNames = parameterNames;
            // Ten Type entries, filled in order from T through T10.
            ParameterTypes = new[] { typeof(T), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6), typeof(T7), typeof(T8), typeof(T9), typeof(T10) };
        }

        public string EventName { get; private set; }
        public int ParameterCount => this.ParameterTypes.Length;
        public string[] ParameterNames { get; private set; }
        public Type[] ParameterTypes { get; private set; }
        public int MainParamIndex { get; set; }
    }
}
