using System.Collections;
using UnityEngine;

namespace Dralavel
{
	/// <summary>
	/// Button that shows a loading indicator before offering a rewarded video.
	/// </summary>
	public class RewardButton : AppealButton
	{
		private Color onColor;

		private Color onShadowColor;

		private Color offColor;

		private Color offShadowColor;

		[SerializeField]
		private RectTransform loadingIndicatorIcon;

		[SerializeField]
		private RectTransform movieIcon;

		// The get button of the roulette's window shows five times the coins, or the skin.
		[SerializeField]
		private GameObject coinX5Label;

		[SerializeField]
		private UnityEngine.UI.Image rewardIcon;

		private bool needAd;

		/// <summary>
		/// Set once the button was clicked (after its ad, when it needs one).
		/// </summary>
		public bool IsSelected { get; private set; }

		private Coroutine loadingCor;

		/// <summary>
		/// Only RewardButton can set this; subclasses can read it.
		/// </summary>
		protected bool CanShowReward { get; private set; }

		protected override void OnActivate()
		{
			StartLoading();
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			StopLoading();
		}

		/// <summary>
		/// The button takes no clicks and shows the loading indicator until a rewarded ad has loaded.
		/// </summary>
		public void StartLoading()
		{
			CanShowReward = false;
			Ignore();
			loadingIndicatorIcon.gameObject.SetActive(true);
			movieIcon.gameObject.SetActive(false);
			StopLoading();
			loadingCor = StartCoroutine(Loading());
		}

		private void StopLoading()
		{
			if (loadingCor != null)
			{
				StopCoroutine(loadingCor);
				loadingCor = null;
			}
		}

		public void SetRewardInfo(RuletButtonType type, Sprite sprite)
		{
			IsSelected = false;
			coinX5Label.SetActive(type == RuletButtonType.CoinX5);
			rewardIcon.gameObject.SetActive(type == RuletButtonType.Skin);
			rewardIcon.sprite = sprite;
		}

		/// <summary>
		/// The button rises and swells; one that needs an ad waits for the ad to load.
		/// </summary>
		public IEnumerator ShowAnimation(bool needAd)
		{
			this.needAd = needAd;
			gameObject.SetActive(true);
			Show();
			if (needAd)
			{
				StartLoading();
			}
			else
			{
				loadingIndicatorIcon.gameObject.SetActive(false);
				movieIcon.gameObject.SetActive(false);
				Enable();
			}
			PlayAppeal();
			yield return new WaitForSeconds(0.35f);
		}

		protected override void OnClick()
		{
			base.OnClick();
			if (needAd)
				GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(() => IsSelected = true, null, null);
			else
				IsSelected = true;
		}

		public void Dismiss()
		{
			StopAppeal();
			HideButton();
		}

		public void HideButton()
		{
			StopLoading();
			Hide();
		}

		private void OnLoadCompleted()
		{
			loadingCor = null;
			CanShowReward = true;
			loadingIndicatorIcon.gameObject.SetActive(false);
			movieIcon.gameObject.SetActive(true);
			Enable();
		}

		private IEnumerator Loading()
		{
			while (!GoldNinjaManager.Instance.AdManager.RewardedAd.isLoaded)
			{
				loadingIndicatorIcon.Rotate(0f, 0f, -360f * Time.deltaTime);
				yield return null;
			}
			OnLoadCompleted();
		}
	}
}
