/*
 * Keeps the skin tables for each group, which skins are unlocked, and which skin each group
 * currently wears, all stored in PlayerPrefs. On awake it indexes the scene's tables by group,
 * stamps each skin entry with its group, then loads the unlocked key set and each group's saved
 * current skin. A string key built from group and id identifies each skin, and three keys count as
 * unlocked without ever being stored. Every unlock or change of current skin is written and saved
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Dralavel
{
    public class SkinDataManager : TalreLia.SingletonMonoBehaviour<SkinDataManager>
    {
        [Serializable]
        public class SkinSaveData
        {
            public int skinId;
            public List<bool> unlockList;
        }

        [SerializeField]
        private List<SkinTable> skinTableList = null;

        private Dictionary<SkinGroup, SkinTable> tableDict = null;

        private const string SkinDataKey = "SkinData";

        private const string SkinStateKey = "SkinState";

        public int SkinViwerTypeId;

        public bool IsStepupPrice = false;

        private readonly string[] DefaultUnlockSkinKeys = { "Plug_0", "Background_0", "Phone_0" };

        private HashSet<string> unlockedKeys;

        /// <summary>
        /// The tables set in the scene.
        /// </summary>
        public List<SkinTable> MySkinTableList => skinTableList;

        /// <summary>
        /// Starts as the same dictionary as tableDict, but GetTable reads tableDict, so assigning a
        /// new dictionary here does not change lookups.
        /// </summary>
        public Dictionary<SkinGroup, SkinTable> SkinTableDict
        {
            get;
            set;
        }

        public SkinTable GetTable(SkinGroup group)
        {
            return tableDict[group];
        }

        public Dictionary<SkinGroup, SkinData> CurrentSkinDict
        {
            get;
            private set;
        }

        protected override void AwakeValidly()
        {
            // ToDictionary throws if two tables share a skinGroup, so each group may appear only
            // once in skinTableList.
            tableDict = skinTableList.ToDictionary(table => table.skinGroup);
            SkinTableDict = tableDict;
            foreach (var table in skinTableList)
                table.skinList.ForEach(info => info.group = table.skinGroup);
            // Runs after tableDict is built because Load reads a saved current skin only for
            // groups that have a table.
            Load();
        }

        // The unlocked skins are kept as their keys under SkinState; each group's current skin under SkinData<group>.
        private void Load()
        {
            // RemoveEmptyEntries makes a missing or empty stored string yield an empty set rather
            // than one empty key.
            unlockedKeys = new HashSet<string>(PlayerPrefs.GetString(SkinStateKey, "").Split(',', StringSplitOptions.RemoveEmptyEntries));
            CurrentSkinDict = new Dictionary<SkinGroup, SkinData>();
            foreach (var group in tableDict.Keys)
            {
                // A group with nothing saved stays out of CurrentSkinDict, so the getters fall
                // back to its skin 0.
                if (PlayerPrefs.HasKey(SkinDataKey + group))
                    CurrentSkinDict[group] = JsonUtility.FromJson<SkinData>(PlayerPrefs.GetString(SkinDataKey + group));
            }
        }

        public SkinInfo GetInfo(SkinGroup type, int skinId)
        {
            return GetTable(type).GetInfo(skinId);
        }

        // A group with no decided skin wears its skin 0.
        public SkinInfo GetCurrentSkinInfo(SkinGroup type)
        {
            return GetInfo(type, CurrentSkinDict.TryGetValue(type, out var data) ? data.skinId : 0);
        }

        public GameObject GetCurrentSkin(SkinGroup type)
        {
            return CurrentSkinDict.TryGetValue(type, out var data) ? GetTable(type).GetSkin(data.skinId, data.colorId) : GetTable(type).GetSkin(0);
        }

        // Only an unlocked skin becomes current.
        public bool UpdateCurrentSkin(SkinGroup skinGroup, SkinData newData)
        {
            if (!IsUnlocked(skinGroup, newData.skinId))
                return false;
            CurrentSkinDict[skinGroup] = newData;
            PlayerPrefs.SetString(SkinDataKey + skinGroup, JsonUtility.ToJson(newData));
            PlayerPrefs.Save();
            return true;
        }

        // False when the skin was unlocked already.
        public bool Unlock(string key)
        {
            if (IsUnlocked(key))
                return false;
            unlockedKeys.Add(key);
            // The whole set is rewritten as one comma-joined string, and its order does not matter
            // because Load rebuilds a set.
            PlayerPrefs.SetString(SkinStateKey, string.Join(",", unlockedKeys));
            PlayerPrefs.Save();
            return true;
        }

        public bool Unlock(SkinGroup type, int id)
        {
            return Unlock(GetSkinKey(type, id));
        }

        public bool IsUnlocked(string key)
        {
            return IsDefaultUnlock(key) || unlockedKeys.Contains(key);
        }

        public bool IsUnlocked(SkinGroup groupType, int id)
        {
            return IsUnlocked(GetSkinKey(groupType, id));
        }

        // The first skin of the group that is still locked; null when all are unlocked.
        public SkinInfo GetLockedSkin(SkinGroup groupType)
        {
            return GetTable(groupType).skinList.Find(info => !IsUnlocked(groupType, info.id));
        }

        private string GetSkinKey(SkinGroup groupType, int id)
        {
            // Joins the group enum's name to the id, so a group named Plug with id 0 gives Plug_0,
            // which is one of the default unlocked keys.
            return groupType + "_" + id;
        }

        public SkinInfo DebugGetSkinInfo(SkinGroup groupType, int index)
        {
            // Indexes skinList by position, unlike GetInfo, which goes through the table by skin
            // id.
            return GetTable(groupType).skinList[index];
        }

        private bool IsDefaultUnlock(string uniqueKey)
        {
            return Array.IndexOf(DefaultUnlockSkinKeys, uniqueKey) >= 0;
        }
    }
}
