using System.Collections.Generic;
using System.Linq;
using TalreLia.Storages;
using UnityEngine;

namespace TalreLia.User.AchievementSystem
{
    /// <summary>
    /// 업적창을 초기화할 때 필요한 정보를 담고 있는 클래스
    /// 저장소의 역할을 겸함
    /// </summary>
    public partial class AchievementManager
    {
        /// <summary>
        /// One shared manager per store key; the first call for a key creates it and later calls
        /// return the same instance.
        /// </summary>
        public static AchievementManager Get(string key = defaultKvsKey)
        {
            if (managersDictionary.TryGetValue(key, out var result))
                return result;

            var newInstance = new AchievementManager();
            newInstance.store = repository.CreateNewInstance(key);
            Debug.Log($"Success make new achievement manager : {key}");
            managersDictionary.Add(key, newInstance);
            return newInstance;
        }

        protected static readonly Dictionary<string, AchievementManager> managersDictionary = new Dictionary<string, AchievementManager>();
        /// <summary>
        /// One JSON file per manager key, in the folder "Achievement".
        /// </summary>
        protected static readonly IKeyValueStoreRepository repository = KeyValueStoreRepositories.CreateJsonFileRepository("Achievement");
        protected KeyValueStore store;
        protected List<Achievement> Achievements = new List<Achievement>();
        private const string defaultKvsKey = "__Default";

        /// <summary>
        /// 업적 객체 생성
        /// </summary>
        public virtual Achievement MakeNewAchievement(string key, string description,
            System.Func<bool> achievingCondition, string groupName = "Default")
        {
            // A stored entry is reused so its saved achieved flag survives, and only its constant
            // data is refreshed.
            var achievement = GetAchievement<Achievement>(key, groupName);
            if (achievement != null)
            {
                // Calling this twice with the same key adds the same object twice to the list.
                Achievements.Add(achievement);
                achievement.SetConstData(key, groupName, description, achievingCondition);
                return achievement;
            }

            var newAchievement = new Achievement();
            newAchievement.SetConstData(key, groupName, description, achievingCondition);

            Achievements.Add(newAchievement);
            // Only new entries are saved here; existing ones keep what the store already holds.
            SaveAchievement(newAchievement);

            return newAchievement;
        }

        public bool IsAchievedAllExceptFor(Achievement achievement)
        {
            // Reference comparison; true when the list is empty or holds only the given
            // achievement.
            return Achievements.Where(a => a != achievement).All(a => a.IsAchieved);
        }

        public void CheckAllAchievement()
        {
            // Listeners fire during this loop, so an OrderedAchievement later in the list can
            // unlock and achieve in the same pass; each one achieved is saved.
            foreach (var achievement in Achievements)
            { 
                if (achievement.TryAchieving())
                    SaveAchievement(achievement);
            }
        }

        /// <summary>
        /// 모든 세이브 데이터 초기화
        /// 업적 초기화도 포함됨
        /// </summary>
        public static void ResetAllAchievement(string key = defaultKvsKey)
        {
            // Does nothing when no manager exists for the key.
            if (managersDictionary.TryGetValue(key, out var instance))
            {
                instance.Reset();
            }
        }

        /// <summary>
        /// 모든 세이브 데이터 초기화
        /// 업적 초기화도 포함됨
        /// </summary>
        public void Reset()
        {
            // Registered achievements are dropped, so they must be made again to be tracked.
            Achievements = new List<Achievement>();
            store.Clear();
            
        }
        
        protected void SaveAchievement(Achievement achievement)
        {
            store.SetValue(achievement.GroupName, achievement.Key, achievement);
            store.Save();
        }

        protected T GetAchievement<T>(string key, string groupName) where T : Achievement
        {
            // Group entries are read back as a linked list keyed by the group name.
            var groupAchievements = store.GetValue<LinkedList<Achievement>>(groupName);
            if (groupAchievements is null)
                return default;

            // The cast throws if the stored entry is not of type T.
            return (T) groupAchievements.FirstOrDefault(a => a.Key == key);
        }
    }
}
