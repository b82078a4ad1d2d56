using System;
using System.Collections.Generic;
using TalreLia.Ads;
using TalreLia.Attributes;
using UnityEngine;

namespace TalreLia.Analytics
{
	/// <summary>
	/// Milestone events are kept as id-to-token pairs so each milestone is reported to Adjust at
	/// most once.
	/// </summary>
	public class AdjustEventManager : SettingsObject<AdjustEventManager>, IInitializable
	{
		[Serializable]
		private class AdjustEventLogData
		{
			[SerializeField]
			private List<string> SentEventIds;

			public bool IsSent(string id)
			{
				return false;
			}

			public bool UpdateSentEvent(List<AdjustEvent> events)
			{
				return false;
			}
		}

		[SerializeField]
		private List<AdjustEvent> adjustEvents;

		/// <summary>
		/// Threshold lists are filled by the static constructor, so they exist before any instance
		/// is used.
		/// </summary>
		private static readonly List<int> thresholdsForDaliyActivationEvent;

		private static readonly List<int> thresholdsForInterstitialImpressionEvent;

		private static readonly List<int> thresholdsForStageClearEvent;

		/// <summary>
		/// Event ids are built by CreateId from one of these prefixes and a threshold number.
		/// </summary>
		private const string PrefixOfDaliyActivationEvent = "daily_activation";

		private const string PrefixOfInterstitialImpressionEvent = "interstitial_impression";

		private const string PrefixOfStageClearEvent = "stage_clear";

		/// <summary>
		/// NonSerialized keeps runtime send history out of the settings asset; it is loaded
		/// separately under AdjustEventLogDataKey.
		/// </summary>
		[NonSerialized]
		private AdjustEventLogData data;

		private const string AdjustEventLogDataKey = "AdjustEventLog";

		public void Init()
		{
		}

		private void OnResume(TimeSpan span)
		{
		}

		private void OnQuit()
		{
		}

		private void OnAdImpression(object sender, AdManager.AdImpressionEventArgs e)
		{
		}

		private void CheckDailyActivationEvent()
		{
		}

		private void CheckInterstitialImpressionEvent(int interstitialImpressionCount)
		{
		}

		public void CheckStageClearEvent(int clearedStageCount)
		{
		}

		private bool SendEventToAdjustWithId(string id)
		{
			return false;
		}

		private void SendEventToAdjust(AdjustEvent adjustEvent)
		{
		}

		private string CreateId(string prefix, int number)
		{
			return null;
		}

		public HashSet<string> GetIds()
		{
			return null;
		}

		public string GetToken(string id)
		{
			return null;
		}

		[ContextMenu("Set default Adjust events")]
		public void SetDefaultAdjustEvents()
		{
		}

		[ContextMenu("Show Adjust Events on debug log")]
		public void ShowAdjustEventsOnDebugLog()
		{
		}

		/// <summary>
		/// Returns a bool so callers can refuse to use the event list when validation fails.
		/// </summary>
		[ContextMenu("Validate Adjust Events")]
		public bool ValidateAdjustEvents()
		{
			return false;
		}

		private void LoadData()
		{
		}

		public void SaveData()
		{
		}

		[ContextMenu("Reset data")]
		public void ResetData()
		{
		}

		static AdjustEventManager()
		{
		}

		[Serializable]
		private class AdjustEvent
		{
			public string Id
			{
				get
				{
					return null;
				}
			}

			public string Token
			{
				get
				{
					return null;
				}
			}

			public bool IsSent
			{
				get
				{
					return false;
				}
				set
				{
				}
			}

			[SerializeField]
			private string id;

			[SerializeField]
			private string token;

			/// <summary>
			/// Disabled in the inspector so the sent flag is not set by hand.
			/// </summary>
			[SerializeField]
			[Disable]
			private bool isSent;
		}
	}
}
