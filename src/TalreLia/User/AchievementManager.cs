/*
 * Tracks which achievements are unlocked by keeping their keys in save data as JSON. Init loads
 * the saved keys and relays unlock events from AchievementsManager. The Check methods read
 * counters from its StatisticsManager, pick achievements whose threshold the counter reaches, and
 * pass them to UnlockAchievement. UnlockAchievement skips keys already saved, raises
 * OnAchievementUnlocked, flags the assets and saves. A coin purchase unlocks a PayCoinAchievement
 * and then reruns every check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalreLia.User.AchievementSystem;
using UnityEngine;

namespace TalreLia.User
{
	public class AchievementManager : SettingsObject<AchievementManager>, IInitializable
	{
		/// <summary>
		/// Raised with newly unlocked Achievement objects, both from this manager's own unlocks
		/// and, after Init, from AchievementsManager's unlock event.
		/// </summary>
		public event AchievementManager.AchievementEventHandler OnAchievementUnlocked;

		/// <summary>
		/// Without this load, data stays null, so IsUnlocked returns false for everything, and the
		/// first unlock creates an empty key list that SaveData writes over the stored keys.
		/// </summary>
		public void Init()
		{
			this.LoadData();
			AchievementsManager.OnAchievementUnlocked += delegate(IEnumerable<AchievementsManager.AchievementContainer> achievementContainers)
			{
				if (this.OnAchievementUnlocked != null)
				{
					// Forwards only the Achievement of each container, so subscribers get the same
					// list type as for local unlocks.
					List<Achievement> unlocked = (from kp in achievementContainers
					select kp.Achievement).ToList<Achievement>();
					AchievementManager.AchievementEventHandler onAchievementUnlocked = this.OnAchievementUnlocked;
					if (onAchievementUnlocked == null)
					{
						return;
					}
					onAchievementUnlocked(unlocked);
				}
			};
		}

		/// <summary>
		/// Makes six UnlockAchievement calls, one per achievement type, and each of them saves even
		/// when nothing new unlocks.
		/// </summary>
		public void CheckAllAchievements()
		{
			this.CheckLoginAchievements();
			this.CheckGameAchievements();
		}

		/// <summary>
		/// Each lookup compares against the stamina or reward-video count its type names.
		/// </summary>
		public void CheckLoginAchievements()
		{
			StatisticsManager statisticsManager = AchievementsManager.Instance.StatisticsManager;
			List<Achievement> staminaRecoveryAchievements = this.FindCompletedAchievements(Achievement.AchievementType.ConsecutiveStaminaRecoveryCountAchievementType, statisticsManager.ConsecutiveStaminaRecoveryCount, "");
			List<Achievement> rewardVideoAchievements = this.FindCompletedAchievements(Achievement.AchievementType.ConsecutiveRewardVideoWatchCountAchievementType, statisticsManager.ConsecutiveRewardVideoWatchCount, "");
			this.UnlockAchievement(staminaRecoveryAchievements);
			this.UnlockAchievement(rewardVideoAchievements);
		}

		public void CheckGameAchievements()
		{
			StatisticsManager statisticsManager = AchievementsManager.Instance.StatisticsManager;
			int playCountOfTheDay = statisticsManager.PlayCountOfTheDay;
			int achievedPostCountOfTheDay = statisticsManager.AchievedPostCountOfTheDay;
			int rewardVideoWatchCountOfTheDay = statisticsManager.RewardVideoWatchCountOfTheDay;
			int staminaRecoveryCountOfTheDay = statisticsManager.StaminaRecoveryCountOfTheDay;
			List<Achievement> playCountAchievements = this.FindCompletedAchievements(Achievement.AchievementType.PlayCountOfEachDayAchievementType, playCountOfTheDay, "");
			List<Achievement> postCountAchievements = this.FindCompletedAchievements(Achievement.AchievementType.AchievedPostCountOfTheDayAchievementType, achievedPostCountOfTheDay, "");
			List<Achievement> rewardVideoAchievements = this.FindCompletedAchievements(Achievement.AchievementType.RewardVideoWatchCountOfTheDayAchievementType, rewardVideoWatchCountOfTheDay, "");
			List<Achievement> staminaRecoveryAchievements = this.FindCompletedAchievements(Achievement.AchievementType.StaminaRecoveryCountOfTheDayAchievementType, staminaRecoveryCountOfTheDay, "");
			// This order sets the order of events, with one OnAchievementUnlocked call per type
			// that has new unlocks.
			this.UnlockAchievement(playCountAchievements);
			this.UnlockAchievement(postCountAchievements);
			this.UnlockAchievement(rewardVideoAchievements);
			this.UnlockAchievement(staminaRecoveryAchievements);
		}

		/// <summary>
		/// Returns every achievement of the type whose threshold the count has reached and whose
		/// key matches, including ones already unlocked. For example, a count of 5 selects
		/// thresholds 3 and 5 but not 7; UnlockAchievement then drops saved keys.
		/// </summary>
		private List<Achievement> FindCompletedAchievements(Achievement.AchievementType type, int value, string key = "")
		{
			return (from a in AchievementsManager.Instance.Achievements
			where type == a.Type && value >= a.Value && a.IsMatchedKey(key)
			select a).ToList<Achievement>();
		}

		private void UnlockAchievement(IEnumerable<AchievementBase> completed)
		{
			// Data is null when nothing was loaded or after ResetData, so an empty record is
			// created here.
			if (this.data == null)
			{
				this.data = new AchievementManager.AchievementData();
			}
			if (this.data.UnlockedAchievementKeys == null)
			{
				this.data.UnlockedAchievementKeys = new List<string>();
			}
			// Taken as a list before any key is added, so the keys added do not change it.
			List<AchievementBase> newlyUnlocked = (from a in completed
			where !this.data.UnlockedAchievementKeys.Contains(a.GetKey(false))
			select a).ToList();
			// The event fires before keys are stored and assets flagged, so a handler calling
			// IsUnlocked on these still gets false. Entries that are not Achievement, such as a
			// PayCoinAchievement, unlock without raising it.
			if (this.OnAchievementUnlocked != null && newlyUnlocked.OfType<Achievement>().Count<Achievement>() > 0)
			{
				AchievementManager.AchievementEventHandler onAchievementUnlocked = this.OnAchievementUnlocked;
				if (onAchievementUnlocked != null)
				{
					onAchievementUnlocked(newlyUnlocked.OfType<Achievement>().ToList<Achievement>());
				}
			}
			// Two entries with the same key both pass the filter above, so that key is stored
			// twice.
			foreach (AchievementBase achievement in newlyUnlocked)
			{
				this.data.UnlockedAchievementKeys.Add(achievement.GetKey(false));
				achievement.Unlock();
			}
			// Saves on every call, even when no achievement was new.
			this.SaveData();
		}

		public bool TryPurchaseAchievement(string itemName)
		{
			// Picks the first PayCoinAchievement in the serialized list with that item name; if
			// none is found, null goes on and the result is false.
			return this.TryPurchaseAchievement(this.achievements.OfType<PayCoinAchievement>().FirstOrDefault((PayCoinAchievement a) => itemName == a.ItemName));
		}

		public bool TryPurchaseAchievement(PayCoinAchievement item)
		{
			bool result;
			if (item == null)
			{
				result = false;
			}
			else
			{
				// Spends the coin first; on success the item is unlocked and every achievement
				// check runs again with the new state.
				if (item.TargetCoin.UseAmount(item.Value))
				{
					// Its key is saved, but no event fires, since a PayCoinAchievement is not an
					// Achievement.
					this.UnlockAchievement(new[] { item });
					this.CheckLoginAchievements();
					this.CheckGameAchievements();
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		public bool IsUnlocked(AchievementBase achievement)
		{
			// False until data is loaded or first created. It compares by GetKey(false), the same
			// key UnlockAchievement stores.
			return this.data != null && this.data.UnlockedAchievementKeys != null && this.data.UnlockedAchievementKeys.Contains(achievement.GetKey(false));
		}

		/// <summary>
		/// An asset is unlocked when its key is one of the saved keys.
		/// </summary>
		private void LoadData()
		{
			// An empty string, from a first run or after ResetData, leaves data untouched.
			string unlocked = DataManager<SaveData>.Value.Get(AchievementDataKey, "");
			if (!string.IsNullOrEmpty(unlocked))
			{
				this.data = JsonUtility.FromJson<AchievementManager.AchievementData>(unlocked);
				// Only flags saved ones as unlocked; assets missing from the save keep whatever
				// flag they already had.
				foreach (AchievementBase achievementBase in this.achievements.Where((AchievementBase a) => this.IsUnlocked(a)))
				{
					achievementBase.Unlock();
				}
			}
		}

		private void SaveData()
		{
			DataManager<SaveData>.Value.Set(AchievementDataKey, JsonUtility.ToJson(this.data));
		}

		/// <summary>
		/// Shown in the Unity inspector context menu. It clears the stored JSON, locks every asset,
		/// then reloads; LoadData sees the empty string, so data stays null until the next unlock
		/// creates it.
		/// </summary>
		[ContextMenu("Reset Data")]
		public void ResetData()
		{
			DataManager<SaveData>.Value.Set(AchievementDataKey, "");
			foreach (AchievementBase achievementBase in this.achievements)
			{
				achievementBase.Lock();
			}
			this.data = null;
			this.LoadData();
		}

		private const string AchievementDataKey = "AchievementDataKey";

		/// <summary>
		/// Assets this manager owns: LoadData, ResetData and purchases use this list, while the
		/// Check methods search AchievementsManager's list instead.
		/// </summary>
		[SerializeField]
		private List<AchievementBase> achievements = new List<AchievementBase>();

		public IEnumerable<AchievementBase> Achievements => this.achievements;

		/// <summary>
		/// Kept out of the asset's serialization, so it lives only in memory and in the JSON save
		/// string.
		/// </summary>
		[NonSerialized]
		private AchievementManager.AchievementData data;

		public delegate void AchievementEventHandler(List<Achievement> unlocked);

		/// <summary>
		/// Serializable with a public field so JsonUtility can write it, for example as
		/// {"UnlockedAchievementKeys":["a","b"]}.
		/// </summary>
		[Serializable]
		private class AchievementData
		{
			public List<string> UnlockedAchievementKeys;
		}
	}
}
