using UnityEngine;

namespace TalreLia
{
    /// <summary>
    /// The framework's saved strings, kept in PlayerPrefs under their own keys.
    /// </summary>
    public class SaveData : SettingsObject<SaveData>, IInitializable
    {
        public void Init()
        {
        }

        public bool Has(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public string Get(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void Set(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
    }
}
