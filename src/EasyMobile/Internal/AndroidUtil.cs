/*
 * Two static helpers take a Java class name, a method name and arguments. The generic overload
 * ends by returning default(T), so callers receive null or zero values.
 */
using UnityEngine;

namespace EasyMobile.Internal
{
    internal static class AndroidUtil
    {
        internal static void CallJavaStaticMethod(string className, string method, params object[] args)
        {
            try
            {
            }
            catch
            {
            }
        }

        internal static T CallJavaStaticMethod<T>(string className, string method, params object[] args)
        {
            try
            {
                
            }
            catch
            {
            }

            return default(T);
        }
    }
}
