/*
 * Shows the panel, waits for the phone skin window opened with 1 to finish, and then hides the
 * panel again; callers run SuggestGetSkin as a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChestSkinGetPanel : GameStatePanel
{
    [SerializeField]
    private PhoneSkinGetWindow phoneSkinGetWindow;

    /// <summary>
    /// 스킨을 얻음을 유도하는 창을 띄움
    /// </summary>
    public IEnumerator SuggestGetSkin()
    {
        Activate();
        yield return ShowPhoneSkinWindow();
        Deactivate();
    }

    private IEnumerator ShowPhoneSkinWindow()
    {
        yield return phoneSkinGetWindow.InitWindowAndWait(1);
    }
}
