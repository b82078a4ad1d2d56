/*
 * Shows a popup that offers a phone skin for watching an ad, with the skin's model in a view. A
 * caller yields on InitWindowAndWait, which looks up the skin, opens the window through Show and
 * waits until Close raises OnClose. Show resets the messages and keeps the reward button disabled
 * for 0.6 real seconds. After that the reward button runs GetSkin, and the other two buttons and
 * the popup layer's close callback all end in Close.
 */
using System;
using System.Collections;
using DG.Tweening;
using Dralavel;
using SolroTix;
using UnityEngine;

public class PhoneSkinGetWindow : MonoBehaviour
{
	[SerializeField]
	private UGUIButton rewardButton = null;

	[SerializeField]
	private UGUIButton gotSkinButton = null;

	[SerializeField]
	private UGUIButton noThanksButton = null;

	[SerializeField]
	private GameObject suggestSkinGetMessage = null;

	[SerializeField]
	private GameObject skinUnlockMessage = null;

	[SerializeField]
	private GameObject modelView = null;

	private GameObject skinObj = null;

	private SkinInfo skinInfo = null;

	private Coroutine interactableControlCoroutine = null;

	[HideInInspector]
	public MyUnityEvent OnClose;

	private void Start()
	{
		rewardButton.onClick.AddListener(delegate
		{
			GetSkin();
		});
		gotSkinButton.onClick.AddListener(delegate
		{
			Close();
		});
		noThanksButton.onClick.AddListener(delegate
		{
			Close();
		});
	}

	private void GetSkin()
	{
		MyAdManager adManager = GoldNinjaManager.Instance.AdManager;
		// Only the first callback unlocks the skin and changes the view, swapping the offer message
		// for the unlock message. The second callback does nothing, so the offer stays on screen.
		adManager.ShowRewardedAdOrInterstitial(delegate
		{
			skinInfo.UnLock();
			suggestSkinGetMessage.SetActive(false);
			skinUnlockMessage.SetActive(true);
		}, delegate
		{
		}, null);
	}

	/// <summary>
	/// Offers the phone skin of the id, its model in the view, until the window closes.
	/// </summary>
	public IEnumerator InitWindowAndWait(int skinId)
	{
		skinInfo = SkinDataManager.Instance.GetInfo(SkinGroup.Phone, skinId);
		bool closed = false;
		// Close sets this flag through OnClose, and the wait below checks it each frame. Every
		// listener is removed afterwards, so a later call starts with none.
		OnClose.AddListener(() => closed = true);
		Show();
		skinObj = UnityEngine.Object.Instantiate(skinInfo.phonePrefab, modelView.transform);
		modelView.SetActive(true);
		yield return new WaitUntil(() => closed);
		OnClose.RemoveAllListeners();
	}

	public void Show()
	{
		suggestSkinGetMessage.SetActive(true);
		skinUnlockMessage.SetActive(false);
		modelView.SetActive(false);
		PopupManager.Instance.ChangePreiod(0.6f, 0.5f);
		PopupManager.Instance.AttachPopup(base.gameObject, delegate
		{
			Close();
		});
		base.gameObject.SetActive(true);
		// Disabled for 0.6 real seconds, the same as the first value given to ChangePreiod. Real
		// time keeps the delay running even when the time scale is zero.
		rewardButton.interactable = false;
		interactableControlCoroutine = StartCoroutine(ButtonActiveController());
	}

	private IEnumerator ButtonActiveController()
	{
		yield return new WaitForSecondsRealtime(0.6f);
		rewardButton.interactable = true;
		StopCoroutine(interactableControlCoroutine);
	}

	public void Close()
	{
		PopupManager.Instance.DetachPopup();
		base.gameObject.SetActive(false);
		suggestSkinGetMessage.SetActive(false);
		skinUnlockMessage.SetActive(false);
		modelView.SetActive(false);
		// Raised before the model is destroyed, which lets InitWindowAndWait's wait end on its
		// next check.
		OnClose.Invoke();
		if (skinObj != null)
		{
			UnityEngine.Object.Destroy(skinObj);
		}
	}
}
