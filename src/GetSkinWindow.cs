/*
 * Offers a popup that pairs the first locked background and plug skins and unlocks both once the
 * reward button's ad call reports back. Show fills the views and registers with the popup manager,
 * and a coroutine enables the reward button after a short delay. Close detaches the popup and
 * hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolroTix;
using DG.Tweening;
using Dralavel;

public class GetSkinWindow : MonoBehaviour
{
    [SerializeField] private UGUIButton rewardButton;
    [SerializeField] private UGUIButton noThanksButton;
    [SerializeField] private Color color;
    [SerializeField] private UGUIImage floorSkinImage;
    [SerializeField] private UGUIImage socketSkinImage;
    [SerializeField] private GameObject suggestSkinGetMessage;
    [SerializeField] private GameObject skinUnlockMessage;
    [SerializeField] private GameObject[] rewardButtonMessages;
    [SerializeField] private GameObject floorView;
    [SerializeField] private GameObject socketView;

    private Coroutine interactableControlCoroutine;

    // The first locked floor (background) and socket (plug) skins, offered together.
    private SkinInfo floorSkin, socketSkin;
    public bool IsFirstGetSkin
    {
        get
        {
            return false;
        }
    }

    private void Start()
    {
        // The unlock and message swap run only inside the callback given to the ad manager; the
        // two nulls leave its other arguments empty.
        rewardButton.onClick.AddListener(() => GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(() =>
        {
            GetFloorSkin();
            GetSocketSkin();
            suggestSkinGetMessage.SetActive(false);
            skinUnlockMessage.SetActive(true);
        }, null, null));
        noThanksButton.onClick.AddListener(Close);
    }

    private void GetFloorSkin()
    {
        // Null when Show found no locked background skin, so nothing is unlocked for that group.
        floorSkin?.UnLock();
    }

    private void GetSocketSkin()
    {
        socketSkin?.UnLock();
    }

    public void Show()
    {
        floorSkin = SkinDataManager.Instance.GetLockedSkin(SkinGroup.Background);
        socketSkin = SkinDataManager.Instance.GetLockedSkin(SkinGroup.Plug);
        // A group with no locked skin hides its view, so the window can show one skin, both, or
        // neither.
        floorView.SetActive(floorSkin != null);
        socketView.SetActive(socketSkin != null);
        floorSkinImage.Init(floorSkin?.BaseSprite);
        socketSkinImage.Init(socketSkin?.BaseSprite);
        suggestSkinGetMessage.SetActive(true);
        skinUnlockMessage.SetActive(false);
        // Stays off for 0.6 seconds after each Show, until ButtonActiveController turns it back
        // on.
        rewardButton.interactable = false;
        // Close is handed to the popup manager as this popup's close handler, and Close in turn
        // calls DetachPopup.
        PopupManager.Instance.AttachPopup(gameObject, Close);
        gameObject.SetActive(true);
        interactableControlCoroutine = StartCoroutine(ButtonActiveController());
    }

    IEnumerator ButtonActiveController()
    {
        // A realtime wait, so the delay still passes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.6f);
        rewardButton.interactable = true;
        interactableControlCoroutine = null;
    }

    public void Close()
    {
        PopupManager.Instance.DetachPopup();
        gameObject.SetActive(false);
    }
}
