using TalreLia.User;
using UnityEngine;

/// <summary>
/// Translates the game's fixed words; each word is the LocalizationManager key of its name.
/// </summary>
public static class LanguageTranslater
{
    public enum WordId
    {
        Skin = 0,
        Decide = 1,
        Unlock = 2,
        GetSkin = 3,
        NoThanks = 4,
    }

    public static string Translate(WordId wordId, SystemLanguage language)
    {
        return LocalizationManager.Instance.Get(wordId.ToString(), language);
    }
}
