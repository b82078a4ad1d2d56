/*
 * Sells the first locked phone skin for coins in a popup panel. Offer picks the skin, sets the
 * price and a new close event, then has the popup layer run SuggestSale. SuggestSale attaches the
 * panel, shows the offer message, places the skin model at the hole point and shows the model view
 * 0.6 real seconds later. The buy button spends the coins and switches to the unlock message. The
 * other buttons and the popup layer call Close, which shrinks the panel before cleaning up.
 */
using System;
using System.Collections;
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class SalePanel : Panel
{
	[SerializeField]
	private UGUIButton buyButton = null;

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

	[SerializeField]
	private AbstractUGUIText coinNumText = null;

	[SerializeField]
	private Transform holePoint = null;

	private SkinInfo skinInfo;

	private GameObject skinObj;

	private int price;

	private MyUnityEvent closeEvent;

	/// <summary>
	/// Offers the first locked phone skin for the price; the popup layer runs the offer, since the
	/// panel turns itself off and on.
	/// </summary>
	public void Offer(int salePrice)
	{
		skinInfo = Dralavel.SkinDataManager.Instance.GetLockedSkin(SkinGroup.Phone);
		if (skinInfo == null)
		{
			return;
		}
		price = salePrice;
		closeEvent = new MyUnityEvent();
		coinNumText.SetText(price.ToString());
		PopupManager.Instance.StartCoroutine(SuggestSale());
	}

	private void Start()
	{
		buyButton.onClick.AddListener(delegate
		{
			// With 100 coins and a price of 150, the click does nothing and the offer stays on
			// screen.
			if (Purchase.NumOfCoins < price)
			{
				return;
			}
			Purchase.MinusCoins(price);
			skinInfo.Unlock();
			suggestSkinGetMessage.SetActive(false);
			skinUnlockMessage.SetActive(true);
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

	public IEnumerator SuggestSale()
	{
		PopupManager.Instance.ChangePreiod(0.6f, 0.5f);
		PopupManager.Instance.AttachPopup(base.gameObject, delegate
		{
			Close();
		});
		// Turning the object off and back on at zero scale restarts it from an invisible size.
		base.gameObject.SetActive(false);
		base.gameObject.transform.localScale = new Vector3(0f, 0f);
		base.gameObject.SetActive(true);
		suggestSkinGetMessage.SetActive(true);
		skinUnlockMessage.SetActive(false);
		skinObj = UnityEngine.Object.Instantiate(skinInfo.phonePrefab);
		// Setting the parent this way keeps the world transform, so local position and scale are
		// reset next to seat the model at the hole point.
		skinObj.transform.parent = holePoint;
		skinObj.transform.localPosition = new Vector3(0f, 0f);
		skinObj.transform.localScale = new Vector3(1f, 1f);
		yield return new WaitForSecondsRealtime(0.6f);
		modelView.SetActive(true);
	}

	private void GetSkin()
	{
		buyButton.interactable = false;
		GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(delegate
		{
			buyButton.interactable = true;
		}, delegate
		{
		}, null);
	}

	public void Close()
	{
		PopupManager.Instance.DetachPopup();
		base.gameObject.transform.DOScale(new Vector3(0f, 0f), 0.3f).SetEase(Ease.InQuart).OnComplete(delegate
		{
			// Cleanup waits until the 0.3 second shrink has finished.
			closeEvent.Invoke();
			closeEvent = null;
			UnityEngine.Object.Destroy(skinObj);
			base.gameObject.SetActive(false);
		});
	}
}
