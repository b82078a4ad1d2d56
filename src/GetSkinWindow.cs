using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolroTix;
using DG.Tweening;
using MissGame.Skin;

/// <summary>
/// Offers floor and socket skins in exchange for watching a reward ad.
/// </summary>
public class GetSkinWindow : MonoBehaviour
{
    [SerializeField] private UGUIButton rewardButton;
    [SerializeField] private UGUIButton noThanksButton;
    [SerializeField] private Color color;
    [SerializeField] private UGUIImage floorSkinImage;
    [SerializeField] private UGUIImage socketSkinImage;
    [SerializeField] private GameObject suggestSkinGetMessage;
    [SerializeField] private GameObject skinUnlockMessage;
    /// <summary>
    /// Alternative messages for the reward button, assigned in the inspector.
    /// </summary>
    [SerializeField] private GameObject[] rewardButtonMessages;
    [SerializeField] private GameObject floorView;
    [SerializeField] private GameObject socketView;

    /// <summary>
    /// Kept so the coroutine that controls button interactability can be referred to after it
    /// starts.
    /// </summary>
    private Coroutine interactableControlCoroutine;
    /// <summary>
    /// As written, this getter always returns false.
    /// </summary>
    public bool IsFirstGetSkin
    {
        get
        {
            bool b;
            b = false;
            return b;
        }
    }

    private void Start()
    {
    }

    private void GetFloorSkin()
    {
    }

    private void GetSocketSkin()
    {
    }

    public void Show()
    {
    }

    IEnumerator ButtonActiveController()
    {
        return null;
    }

    public void Close()
    {
    }
}
