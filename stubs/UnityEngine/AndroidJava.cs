// Stand-in for Unity's bridge to Android's Java classes: a Java class is a stand-in class of the same full name
// in stubs/, whose static methods are called by name. Not Unity's code.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
    }
}
