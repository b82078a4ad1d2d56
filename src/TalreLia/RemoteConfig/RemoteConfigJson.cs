/*
 * Holds a JSON string and its config key, both settable only within the assembly.
 */
namespace TalreLia.RemoteConfig
{
    public abstract class RemoteConfigJson
    {
        public string Json { get; internal set; }
        public string ConfigKey { get; internal set; }
        internal string name => ConfigKey;
    }
}
