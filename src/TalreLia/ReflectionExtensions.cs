using System;
using System.Reflection;

namespace TalreLia
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// whether the member has the custom attribute
        /// </summary>
        /// <param name="mi">function</param>
        /// <param name="inherit">whether to include super class</param>
        public static bool HasCustomAttribute<T>(this MemberInfo mi, bool inherit) where T : Attribute
        {
            // True when one T attribute is found; more than one applied T throws
            // AmbiguousMatchException.
            return Attribute.GetCustomAttribute(mi, typeof(T), inherit) is null == false;
        }
    }
}
