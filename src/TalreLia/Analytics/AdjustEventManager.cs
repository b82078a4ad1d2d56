/*
 * Sends a configured Adjust event the first time a milestone count is reached. The counts are
 * total login days, interstitial impressions and cleared stages. Each event id is a prefix plus a
 * threshold, such as "stage_clear_20", and is looked up in the serialized adjustEvents list; an id
 * with no entry is skipped. Sent state lives on each AdjustEvent but is persisted in PlayerPrefs,
 * under one key, as a JSON list of sent ids. Init must run before any send, because LoadData
 * creates data and SendEventToAdjust dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalreLia.Ads;
using TalreLia.Attributes;
using TalreLia.User;
using UnityEngine;

namespace TalreLia.Analytics
{
	public class AdjustEventManager : SettingsObject<AdjustEventManager>, IInitializable
	{
		/// <summary>
		/// Persisted form of the sent state, holding only ids of events already tracked, written
		/// and read with JsonUtility.
		/// </summary>
		[Serializable]
		private class AdjustEventLogData
		{
			[SerializeField]
			private List<string> SentEventIds = new List<string>();

			public bool IsSent(string id)
			{
				return SentEventIds.Contains(id);
			}

			/// <summary>
			/// Appends the ids of events flagged sent that are not yet recorded, so each id is
			/// stored once; returns true only when something was added, which lets the caller skip
			/// a needless save.
			/// </summary>
			public bool UpdateSentEvent(List<AdjustEvent> events)
			{
				var sentIds = events.Where(e => e.IsSent && !IsSent(e.Id)).Select(e => e.Id).ToList();
				SentEventIds.AddRange(sentIds);
				return sentIds.Count > 0;
			}
		}

		[SerializeField]
		private List<AdjustEvent> adjustEvents = new List<AdjustEvent>();

		/// <summary>
		/// Filled in the static constructor; each value becomes the numeric suffix of an event id.
		/// </summary>
		private static readonly List<int> thresholdsForDaliyActivationEvent;

		private static readonly List<int> thresholdsForInterstitialImpressionEvent;

		private static readonly List<int> thresholdsForStageClearEvent;

		private const string PrefixOfDaliyActivationEvent = "daily_activation";

		private const string PrefixOfInterstitialImpressionEvent = "interstitial_impression";

		private const string PrefixOfStageClearEvent = "stage_clear";

		[NonSerialized]
		private AdjustEventLogData data;

		private const string AdjustEventLogDataKey = "AdjustEventLog";

		/// <summary>
		/// LoadData has to come first, since the daily check can send an event and sending writes
		/// into data.
		/// </summary>
		public void Init()
		{
			LoadData();
			CheckDailyActivationEvent();
			AdManager.Instance.OnAdImpression += OnAdImpression;
		}

		private void OnResume(TimeSpan span)
		{
			CheckDailyActivationEvent();
		}

		private void OnQuit()
		{
			SaveData();
		}

		private void OnAdImpression(object sender, AdManager.AdImpressionEventArgs e)
		{
			if (e.AdType == AdType.Interstitial)
			{
				// e.Count is taken as the running interstitial count; every other ad type is
				// ignored.
				CheckInterstitialImpressionEvent(e.Count);
			}
		}

		private void CheckDailyActivationEvent()
		{
			SendEventsUpTo(PrefixOfDaliyActivationEvent, thresholdsForDaliyActivationEvent, UserDataManager.Instance.GetTotalLoginDays());
		}

		private void CheckInterstitialImpressionEvent(int interstitialImpressionCount)
		{
			SendEventsUpTo(PrefixOfInterstitialImpressionEvent, thresholdsForInterstitialImpressionEvent, interstitialImpressionCount);
		}

		public void CheckStageClearEvent(int clearedStageCount)
		{
			SendEventsUpTo(PrefixOfStageClearEvent, thresholdsForStageClearEvent, clearedStageCount);
		}

		/// <summary>
		/// Every threshold the count has reached sends its event, each one once.
		/// </summary>
		private void SendEventsUpTo(string prefix, List<int> thresholds, int count)
		{
			// Example: a count of 12 against thresholds 5, 10, 20, 50, 100 yields "_5" and "_10";
			// ones already sent are dropped downstream, so repeating a call with the same count
			// sends nothing new.
			foreach (var threshold in thresholds.Where(t => t <= count))
			{
				SendEventToAdjustWithId(CreateId(prefix, threshold));
			}
		}

		private bool SendEventToAdjustWithId(string id)
		{
			// With duplicate ids only the first matching entry is used; an unconfigured or already
			// sent id returns false without tracking.
			var adjustEvent = adjustEvents.Find(e => e.Id == id);
			if (adjustEvent == null || adjustEvent.IsSent)
			{
				return false;
			}
			SendEventToAdjust(adjustEvent);
			return true;
		}

		private void SendEventToAdjust(AdjustEvent adjustEvent)
		{
			AdjustObject.Instance.SendEvent(adjustEvent.Token, null);
			// The flag is set right after tracking, then the whole list is merged into the log and
			// saved only if a new id was recorded.
			adjustEvent.IsSent = true;
			if (data.UpdateSentEvent(adjustEvents))
			{
				SaveData();
			}
		}

		private string CreateId(string prefix, int number)
		{
			// For example ("daily_activation", 7) gives "daily_activation_7", which must match an
			// id stored in adjustEvents.
			return prefix + "_" + number;
		}

		private IEnumerable<string> GetDefaultIds()
		{
			// All ids the threshold lists can produce, 6 + 5 + 5 = 16 in total.
			return thresholdsForDaliyActivationEvent.Select(n => CreateId(PrefixOfDaliyActivationEvent, n))
				.Concat(thresholdsForInterstitialImpressionEvent.Select(n => CreateId(PrefixOfInterstitialImpressionEvent, n)))
				.Concat(thresholdsForStageClearEvent.Select(n => CreateId(PrefixOfStageClearEvent, n)));
		}

		public HashSet<string> GetIds()
		{
			return new HashSet<string>(adjustEvents.Select(e => e.Id));
		}

		public string GetToken(string id)
		{
			return adjustEvents.Find(e => e.Id == id)?.Token;
		}

		[ContextMenu("Set default Adjust events")]
		public void SetDefaultAdjustEvents()
		{
			var ids = GetIds();
			// Adds only ids not already present, each with an empty token; existing entries and
			// their tokens are kept.
			adjustEvents.AddRange(GetDefaultIds().Where(id => !ids.Contains(id)).Select(id => new AdjustEvent(id)));
		}

		[ContextMenu("Show Adjust Events on debug log")]
		public void ShowAdjustEventsOnDebugLog()
		{
			foreach (var adjustEvent in adjustEvents)
			{
				Debug.Log(adjustEvent.Id + ": " + adjustEvent.Token + (adjustEvent.IsSent ? " (sent)" : ""));
			}
		}

		[ContextMenu("Validate Adjust Events")]
		public bool ValidateAdjustEvents()
		{
			var ids = GetIds();
			// Gathers three kinds of problem: default ids absent from the list, entries with a
			// null or empty token, and ids appearing more than once.
			var errors = GetDefaultIds().Where(id => !ids.Contains(id)).Select(id => id + " is missing")
				.Concat(adjustEvents.Where(e => string.IsNullOrEmpty(e.Token)).Select(e => e.Id + " has no token"))
				.Concat(adjustEvents.GroupBy(e => e.Id).Where(g => g.Count() > 1).Select(g => g.Key + " is repeated"))
				.ToList();
			foreach (var error in errors)
			{
				Debug.LogWarning("Adjust event " + error);
			}
			return errors.Count == 0;
		}

		private void LoadData()
		{
			// Without a saved key the log starts empty, so every event counts as unsent.
			data = PlayerPrefs.HasKey(AdjustEventLogDataKey)
				? JsonUtility.FromJson<AdjustEventLogData>(PlayerPrefs.GetString(AdjustEventLogDataKey))
				: new AdjustEventLogData();
			foreach (var adjustEvent in adjustEvents)
			{
				// Overwrites the flag on every entry from the log, so an isSent value stored in
				// the asset itself does not survive loading.
				adjustEvent.IsSent = data.IsSent(adjustEvent.Id);
			}
		}

		public void SaveData()
		{
			PlayerPrefs.SetString(AdjustEventLogDataKey, JsonUtility.ToJson(data));
			PlayerPrefs.Save();
		}

		[ContextMenu("Reset data")]
		public void ResetData()
		{
			// Deleting the key and reloading clears the flag on all entries, letting later checks
			// send every event again.
			PlayerPrefs.DeleteKey(AdjustEventLogDataKey);
			LoadData();
		}

		static AdjustEventManager()
		{
			thresholdsForDaliyActivationEvent = new List<int> { 2, 3, 5, 7, 14, 30 };
			thresholdsForInterstitialImpressionEvent = new List<int> { 5, 10, 20, 50, 100 };
			thresholdsForStageClearEvent = new List<int> { 5, 10, 20, 50, 100 };
		}

		[Serializable]
		private class AdjustEvent
		{
			public AdjustEvent()
			{
			}

			public AdjustEvent(string id)
			{
				this.id = id;
			}

			public string Id
			{
				get
				{
					return id;
				}
			}

			public string Token
			{
				get
				{
					return token;
				}
			}

			public bool IsSent
			{
				get
				{
					return isSent;
				}
				set
				{
					isSent = value;
				}
			}

			[SerializeField]
			private string id;

			[SerializeField]
			private string token;

			[SerializeField]
			[Disable]
			private bool isSent;
		}
	}
}
