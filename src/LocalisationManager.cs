using System.Collections.Generic;
using TalreLia;
using UnityEngine;

/// <summary>
/// The game's texts by key and language, from Resources/LocalisationManager. The language is the
/// system's when the table has it, else the table's first; a key without a text reads as itself.
/// </summary>
public class LocalisationManager : SettingsObject<LocalisationManager>, IInitializable
{
    [System.Serializable]
    public class Entry
    {
        public string key;

        public List<string> texts;
    }

    [SerializeField]
    private List<SystemLanguage> languages = new List<SystemLanguage>();

    [SerializeField]
    private List<Entry> entries = new List<Entry>();

    public SystemLanguage Language => Supported(Application.systemLanguage);

    public void Init()
    {
    }

    public SystemLanguage Supported(SystemLanguage language)
    {
        return languages.Contains(language) ? language : languages[0];
    }

    public string GetString(string key)
    {
        return GetString(key, Language);
    }

    public string GetString(string key, SystemLanguage language)
    {
        var entry = entries.Find(e => e.key == key);
        return entry == null ? key : entry.texts[languages.IndexOf(Supported(language))];
    }
}
