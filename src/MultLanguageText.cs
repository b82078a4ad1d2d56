/*
 * Fills the Text on the same object with the translation of one word id, in Awake and on each
 * Refresh call.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultLanguageText : MonoBehaviour
{
    [SerializeField] private LanguageTranslater.WordId wordId;
    [SerializeField] private SystemLanguage debugLang;
    private Text text;

    void Awake()
    {
        // A Text must be on this object, because Refresh writes to it at once.
        text = GetComponent<Text>();
        Refresh();
    }

    // In the editor the debug language stands in for the system's.
    public void Refresh()
    {
        SetText(LanguageTranslater.Translate(wordId, Application.isEditor ? debugLang : Application.systemLanguage));
    }

    void SetText(string message)
    {
        text.text = message;
    }
}
