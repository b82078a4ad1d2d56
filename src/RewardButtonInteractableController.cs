using System.Collections;
using SolroTix;
using UnityEngine;

public class RewardButtonInteractableController : MonoBehaviour
{
	private UGUIButton rewardButton = null;

	private void Awake()
	{
		rewardButton = GetComponent<UGUIButton>();
	}

	private void OnEnable()
	{
		// This runs on every enable, so the button is disabled and waits again each time it is
		// shown.
		StartCoroutine(ButtonInteractableController());
	}

	private IEnumerator ButtonInteractableController()
	{
		MyAdManager adManager = GoldNinjaManager.Instance.AdManager;
		rewardButton.interactable = false;
		// Checks once per frame until either ad type has loaded.
		while (!(adManager.InterstitialAd.isLoaded || adManager.RewardedAd.isLoaded))
		{
			// Kept off while waiting, also against the button's own show that turns it on.
			rewardButton.interactable = false;
			yield return null;
		}
		rewardButton.interactable = true;
	}
}
