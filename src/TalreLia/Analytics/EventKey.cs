using System;

namespace TalreLia.Analytics
{
    /// <summary>
    /// This describes one analytics event: its name plus parallel arrays of parameter names and
    /// types.
    /// </summary>
    public class EventKey : IEventKey
    {
        public string EventName
        {
            get;
            private set;
        }

        /// <summary>
        /// This is always 0 for this class, whatever ParameterNames holds.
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
        /// Unlike the other members, this is publicly settable after construction.
        /// </summary>
        public int MainParamIndex
        {
            get;
            set;
        }
    }
}
