using UnityEngine;

/// <summary>
/// Reaches the game's UI panels.
/// </summary>
public class UIManager : SolroTix.SingletonMonobehaviour<UIManager>
{
    [SerializeField]
    private PanelList panels;

    public PanelList Panels => panels;

    [System.Serializable]
    public class PanelList
    {
        [SerializeField]
        private InGamePanel game;

        public InGamePanel Game()
        {
            return game;
        }
    }
}
