namespace TalreLia.RemoteConfig
{
    /// <summary>
    /// The current remote config values by key (fetched, else the defaults), from RemoteConfigManager.
    /// </summary>
    public static class RemoteConfig
    {
        public static bool GetBool(string key) => RemoteConfigManager.Instance.GetBool(key, false);

        public static long GetLong(string key) => RemoteConfigManager.Instance.GetLong(key, 0);

        public static double GetDouble(string key) => RemoteConfigManager.Instance.GetDouble(key, 0);

        public static string GetString(string key) => RemoteConfigManager.Instance.GetString(key, null);
    }
}
