using UnityEngine;

public class MultiLanguageImage : MonoBehaviour
{
    [System.Serializable]
    class Element
    {
        /// <summary>
        /// Each element pairs one language with the GameObject shown for it.
        /// </summary>
        public SystemLanguage Lang;
        public GameObject Image;
    }

    [SerializeField] private Element[] elements;

    void Awake()
    {
    }

    public void Refresh()
    {
    }
}
