/*
 * A scene singleton that gives access to UI panels. Three fixed panels come from
 * Inspector-assigned fields in PanelList. Any other panel type is found by searching the loaded
 * scenes, inactive objects included.
 */
using UnityEngine;

/// <summary>
/// Reaches the game's UI panels.
/// </summary>
public class UIManager : SolroTix.SingletonMonobehaviour<UIManager>
{
    [SerializeField]
    private PanelList panels;

    public PanelList Panels => panels;

    /// <summary>
    /// The panel of the type, shown or hidden.
    /// </summary>
    public T GetPanel<T>() where T : SolroTix.Panel
    {
        // Searches the scene on every call and returns one match, or null when no object of that
        // type exists.
        return FindObjectOfType<T>(true);
    }

    [System.Serializable]
    public class PanelList
    {
        [SerializeField]
        private InGamePanel game;

        [SerializeField]
        private GameStatePanel gameOver;

        [SerializeField]
        private ChestSkinGetPanel chestSkinGet;

        public InGamePanel Game()
        {
            return game;
        }

        public GameStatePanel GameOver()
        {
            return gameOver;
        }

        public ChestSkinGetPanel ChestSkinGet()
        {
            return chestSkinGet;
        }
    }
}
