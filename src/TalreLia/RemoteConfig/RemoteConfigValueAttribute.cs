using System;

namespace TalreLia.RemoteConfig
{
    /// <summary>
    /// Remote Config Strings Attributes for Settings Object
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Struct | AttributeTargets.Class,
        AllowMultiple = true)]
    public class RemoteConfigValueAttribute : Attribute
    {
        /// <summary>
        /// Lookup key for the remote config value bound to the marked field or type; several keys
        /// may be attached because multiple uses are allowed.
        /// </summary>
        public string Key { get; set; }
        
    }
}
