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
		}

		protected override void OnDeactivate()
		{
		}

		public void StartLoading()
		{
		}

		public void HideButton()
		{
		}

		private void OnLoadCompleted()
		{
		}

		private IEnumerator Loading()
		{
			return null;
		}
	}
}
