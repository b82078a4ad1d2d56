/*
 * Shows only the object listed for the localization manager's current language, on Awake and on
 * each Refresh call.
 */
using UnityEngine;

public class MultiLanguageImage : MonoBehaviour
{
    [System.Serializable]
    class Element
    {
        public SystemLanguage Lang;
        public GameObject Image;
    }

    [SerializeField] private Element[] elements;

    void Awake()
    {
        Refresh();
    }

    // Only the image of the game's language is shown.
    public void Refresh()
    {
        var language = TalreLia.User.LocalizationManager.Instance.Language;
        // Every element is set, so two entries for one language both show, and nothing shows if no
        // entry matches.
        foreach (var element in elements)
            element.Image.SetActive(element.Lang == language);
    }
}
