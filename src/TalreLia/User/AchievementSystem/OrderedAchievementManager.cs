/*
 * Provides a manager variant that shares the base class's static registry and per-key store but
 * builds OrderedAchievement objects instead of plain ones. Get caches one instance per key, and
 * MakeNewAchievement either reuses the stored entry with the same key and group or creates and
 * saves a new one.
 */
using System;

namespace TalreLia.User.AchievementSystem
{
    /// <summary>
    /// OrderedAchievement를 생성할 때 필요한 정보를 갖고 있는 클래스
    /// </summary>
    public class OrderedAchievementManager : AchievementManager
    {
        public static new OrderedAchievementManager Get(string key = "__Default")
        {
            // If the key was first taken through AchievementManager.Get, the cached entry is a
            // plain manager, so this returns null instead of making a second manager for the same
            // key.
            if (managersDictionary.TryGetValue(key, out var result))
                return result is OrderedAchievementManager managerResult ? managerResult : null;

            var newInstance = new OrderedAchievementManager();
            newInstance.store = repository.CreateNewInstance(key);
            managersDictionary.Add(key, newInstance);
            return newInstance;
        }

        /// <summary>
        /// OrderedAchievement 객체 생성
        /// </summary>
        public override Achievement MakeNewAchievement(string key, string description,
            Func<bool> achievingCondition, string groupName = "Default")
        {
            var achievement = GetAchievement<OrderedAchievement>(key, groupName);
            if (achievement != null)
            {
                Achievements.Add(achievement);
                achievement.SetConstData(key, groupName, description, achievingCondition);
                return achievement;
            }

            var newAchievement = new OrderedAchievement();
            newAchievement.SetConstData(key, groupName, description, achievingCondition);

            Achievements.Add(newAchievement);
            // Saving at once puts the new entry into its group in the store, so a later
            // GetAchievement with the same key and group finds it.
            SaveAchievement(newAchievement);

            return newAchievement;
        }
    }
}
