// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): keeps the defaults it is given and answers
// from them. There is no network, so a fetch fails and nothing new is activated. Not Firebase's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly object value;

        internal ConfigValue(object value)
        {
            this.value = value;
        }

        public string StringValue => Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        /// <summary>
        /// Only "true" or "false" in any case, and "1" as true, are read here; Firebase also takes
        /// strings such as "yes" or "on" as true.
        /// </summary>
        public bool BooleanValue => bool.TryParse(StringValue, out var b) ? b : StringValue == "1";
        public double DoubleValue => double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
        public long LongValue => (long)DoubleValue;
    }

    public sealed class FirebaseRemoteConfig
    {
        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

        private readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        public IEnumerable<string> Keys => defaults.Keys;

        public Task SetDefaultsAsync(IDictionary<string, object> values)
        {
            foreach (var pair in values)
                defaults[pair.Key] = pair.Value;
            return Task.CompletedTask;
        }

        public Task FetchAsync(TimeSpan cacheExpiration)
        {
            Console.WriteLine("[remote config] fetch failed: offline, the defaults stand");
            return Task.FromException(new InvalidOperationException("offline"));
        }

        public Task<bool> ActivateAsync() => Task.FromResult(false);

        public ConfigValue GetValue(string key) => new ConfigValue(defaults.TryGetValue(key, out var value) ? value : null);
    }
}
