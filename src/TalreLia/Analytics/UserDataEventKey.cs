using System;

namespace TalreLia.Analytics
{
    /// <summary>
    /// An event about the user's own data: its value and currency code, in that order, with named
    /// values of its own.
    /// </summary>
    public class UserDataEventKey : IEventKey
    {
        public UserDataEventKey(string eventName, UserDataCustomParameters customParameters)
        {
            EventName = eventName;
            CustomParameters = customParameters;
        }

        public UserDataCustomParameters CustomParameters { get; }

        public string EventName { get; }

        public int ParameterCount => ParameterTypes.Length;

        public string[] ParameterNames { get; } = { DefaultEventKeys.ParameterName.Value, DefaultEventKeys.ParameterName.CurrencyCode };

        public Type[] ParameterTypes { get; } = { typeof(decimal), typeof(string) };

        public int MainParamIndex => 0;
    }
}
