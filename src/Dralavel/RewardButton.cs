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
