using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dralavel
{
    public class SkinDataManager : TalreLia.SingletonMonoBehaviour<SkinDataManager>
    {
        /// <summary>
        /// [Serializable] with public fields lets Unity's serializer write and read this class as
        /// plain data.
        /// </summary>
        [Serializable]
        public class SkinSaveData
        {
            public int skinId;
            public List<bool> unlockList;
        }

        /// <summary>
        /// [SerializeField] exposes this private list in the Inspector, so its contents come from
        /// the scene or prefab, not from code.
        /// </summary>
        [SerializeField]
        private List<SkinTable> skinTableList = null;

        private Dictionary<SkinGroup, SkinTable> tableDict = null;

        private const string SkinDataKey = "SkinData";

        private const string SkinStateKey = "SkinState";

        public int SkinViwerTypeId;

        public bool IsStepupPrice = false;

        /// <summary>
        /// Being readonly, this array reference is fixed once the object is constructed.
        /// </summary>
        private readonly string[] DefaultUnlockSkinKeys = null;

        /// <summary>
        /// A get-only auto-property can be assigned only in a constructor or initializer, never
        /// after construction.
        /// </summary>
        public List<SkinTable> MySkinTableList
        {
            get;
        }

        /// <summary>
        /// Unlike CurrentSkinDict, this setter is public, so any caller can swap out the whole
        /// group-to-table dictionary.
        /// </summary>
        public Dictionary<SkinGroup, SkinTable> SkinTableDict
        {
            get;
            set;
        }

        public SkinTable GetTable(SkinGroup group)
        {
            return null;
        }

        /// <summary>
        /// The private setter lets only this class replace the dictionary, but callers can still
        /// add, remove or overwrite its entries.
        /// </summary>
        public Dictionary<SkinGroup, SkinData> CurrentSkinDict
        {
            get;
            private set;
        }

        protected override void AwakeValidly()
        {
        }

        private void Load()
        {
        }

        public SkinInfo GetInfo(SkinGroup type, int skinId)
        {
            return null;
        }

        public SkinInfo GetCurrentSkinInfo(SkinGroup type)
        {
            return null;
        }

        public GameObject GetCurrentSkin(SkinGroup type)
        {
            return null;
        }

        public bool UpdateCurrentSkin(SkinGroup skinGroup, SkinData newData)
        {
            return false;
        }

        public bool Unlock(string key)
        {
            return false;
        }

        public bool Unlock(SkinGroup type, int id)
        {
            return false;
        }

        public bool IsUnlocked(string key)
        {
            return false;
        }

        public bool IsUnlocked(SkinGroup groupType, int id)
        {
            return false;
        }

        public SkinInfo GetLockedSkin(SkinGroup groupType)
        {
            return null;
        }

        private string GetSkinKey(SkinGroup groupType, int id)
        {
            return null;
        }

        public SkinInfo DebugGetSkinInfo(SkinGroup groupType, int index)
        {
            return null;
        }

        private bool IsDefaultUnlock(string uniqueKey)
        {
            return false;
        }
    }
}
