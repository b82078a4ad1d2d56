using System;
using System.Globalization;
using UnityEngine;

namespace TalreLia.Consent
{
    /// <summary>
    /// The consent values the checkers keep across starts: one PlayerPrefs string each; a null value
    /// removes the key, and a key never saved loads as default.
    /// </summary>
    public static class PluginPrefs
    {
        public static void Save<T>(string key, T value)
        {
            if (value == null)
            {
                Remove(key);
                return;
            }

            PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }

        public static T Load<T>(string key)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return default;
            }

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(PlayerPrefs.GetString(key), type, CultureInfo.InvariantCulture);
        }

        public static void Remove(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }
}
