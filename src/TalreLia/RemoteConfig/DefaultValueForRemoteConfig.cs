using System;

namespace TalreLia.RemoteConfig
{
    /// <summary>
    /// The default remote config value of a MonoBehaviour's member, kept under the member's name; a
    /// prefab or asset is kept as a choice under its type and name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class DefaultValueForRemoteConfig : Attribute
    {
        public object Value { get; }

        public DefaultValueForRemoteConfig(object value)
        {
            Value = value;
        }
    }
}
