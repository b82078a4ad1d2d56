using UnityEngine;
using UnityEngine.UI;

public class MultLanguageText : MonoBehaviour
{
    /// <summary>
    /// Picks which translated entry this Text shows.
    /// </summary>
    [SerializeField] private LanguageTranslater.WordId wordId;
    [SerializeField] private SystemLanguage debugLang;
    private Text text;

    void Awake()
    {
    }

    public void Refresh()
    {
    }

    void SetText(string message)
    {
    }
}
