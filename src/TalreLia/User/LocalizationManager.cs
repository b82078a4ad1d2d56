using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.User
{
    /// <summary>
    /// Texts by key, from Resources/LocalizationManager; a key without a text reads as itself. The
    /// texts are in the default language; a translation gives them in another, in the keys' order.
    /// </summary>
    public class LocalizationManager : SettingsObject<LocalizationManager>, IInitializable
    {
        [SerializeField] private List<string> keys = new List<string>();
        [SerializeField] private List<string> texts = new List<string>();
        [SerializeField] private SystemLanguage defaultLanguage = SystemLanguage.English;
        [SerializeField] private List<Translation> translations = new List<Translation>();

        [System.Serializable]
        private class Translation
        {
            public SystemLanguage language;
            public List<string> texts;
        }

        /// <summary>
        /// The system's language when there is a translation into it, else the default one.
        /// </summary>
        public SystemLanguage Language => Supported(Application.systemLanguage);

        public void Init() { }

        public SystemLanguage Supported(SystemLanguage language)
        {
            return translations.Exists(t => t.language == language) ? language : defaultLanguage;
        }

        public string Get(string key)
        {
            return Get(key, Application.systemLanguage);
        }

        public string Get(string key, SystemLanguage language)
        {
            var index = keys.IndexOf(key);
            return index < 0 ? key : (translations.Find(t => t.language == language)?.texts ?? texts)[index];
        }
    }
}
