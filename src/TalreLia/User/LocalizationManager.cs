using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.User
{
    /// <summary>
    /// Texts by key, from Resources/LocalizationManager; a key without a text reads as itself.
    /// </summary>
    public class LocalizationManager : SettingsObject<LocalizationManager>, IInitializable
    {
        [SerializeField] private List<string> keys = new List<string>();
        [SerializeField] private List<string> texts = new List<string>();

        public void Init() { }

        public string Get(string key)
        {
            var index = keys.IndexOf(key);
            return index < 0 ? key : texts[index];
        }
    }
}
