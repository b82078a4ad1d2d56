using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.User
{
    public class UserDataManager : SettingsObject<UserDataManager>, IInitializable
    {
        /// <summary>
        /// The format has a fixed width and runs from year down to second, so ordering these
        /// strings as text matches ordering them by date, for example 20240105093000 &lt;
        /// 20240105120000.
        /// </summary>
        private const string DateTimeFormat = "yyyyMMddHHmmss";

        [SerializeField] private ConversionValueType conversionValueType;
        private const string ConversionValueTypeKey = "conversion_value_type";
        [SerializeField] private List<int> scoreGroups;
        /// <summary>
        /// This count is NonSerialized, so it is not stored with the asset and holds only for the
        /// current run.
        /// </summary>
        [NonSerialized] private int currentGames;

        /// <summary>
        /// This is marked NonSerialized so that the player's record lives only in the saved store
        /// and never in the settings asset itself.
        /// </summary>
        [NonSerialized] private UserData data;
        private const string UserDataKey = "UserData";

        #region Properties

        public ConversionValueType ConversionValueType => default;

        #endregion

        private bool IsFirstLogin()
        {
            return default;
        }

        public void Init() { }

        #region Acquire Data

        /// <summary>
        /// These obsolete members are kept so older callers still compile; the compiler warns
        /// wherever they are used.
        /// </summary>
        [Obsolete]
        public List<string> ExtensionValueKeys => default;

        public int GetTotalGames() { return default; }

        public int GetTotalClearedGames() { return default; }

        public int GetCurrentGames() { return default; }

        public int GetTotalLoginDays() { return default; }

        public int GetContinuousLoginDays() { return default; }

        public TimeSpan GetTimeSpanFromInstall() => default;

        public int IncrementTotalSessions() { return default; }

        public int GetBestScore() { return default; }

        public int GetTotalScore() { return default; }

        public int GetTotalContinues() { return default; }

        public int GetTotalValue(string key) { return default; }

        public int GetBestValue(string key) { return default; }

        public VirtualCoin GetVirtualCoin(string key) => default;

        public void EarnVirtualCoin(VirtualCoin coin, int value) { }

        public bool SpendVirtualCoin(VirtualCoin coin, int value) => default;

        [Obsolete]
        public int[] BestExtensionValue => default;

        [Obsolete]
        public int[] TotalExtensionValue => default;

        public Dictionary<string, ExtensionValue> AllExtensionValues => default;

        #endregion

        public bool Login()
        {
            return default;
        }

        public int IncrementGamePlayCount(bool isSuccess, int delta = 1)
        {
            return default;
        }

        public void IncrementContinueCount(int delta = 1) { }

        public int IncrementInterstitialCount() { return default; }

        public int IncrementRewardCount() { return default; }

        [Obsolete]
        public bool RegisterScore(int score, int continueCount)
        {
            return default;
        }

        [Obsolete]
        public bool RegisterParameter(string key, int param, BestIs bestIs = BestIs.Highest)
        {
            return default;
        }

        public void AddValue(string key, ExtensionValue value)
        {
            // The change is written to storage right away, so an added value survives even if the
            // app is killed before a later save.
            data.AddValue(key, value);
            SaveData();
        }

        private void LoadData() { }

        public void SaveData() { }

        /// <summary>
        /// The ContextMenu attribute lets this run from the component's menu in the Unity editor,
        /// so the stored record can be cleared without going through gameplay code.
        /// </summary>
        [ContextMenu("ResetData")]
        public void ResetData() { }

#region Nested

        [Serializable]
        private class UserData
        {
            public DateTime FirstLoginDate
            {
                get => default;
                set { }
            }

            public DateTime LastLoginDate
            {
                get => default;
                set { }
            }

            public int TotalGames;
            public int TotalClearedGames;
            public int TotalSessions;
            public int TotalLoginDays = 0;
            public int ContinuousLoginDays = 0;

            /// <summary>
            /// DateTime is not serializable by Unity, so login dates are persisted as strings.
            /// </summary>
            [SerializeField] 
            private string firstLongDateString;

            [SerializeField] 
            private string lastLongDateString;

            public int BestScore;
            public int TotalScore;
            public int TotalContinues;
            public int TotalInterstitials;
            public int TotalRewards;
            public string FirstInstallVersion;

            /// <summary>
            /// Keys and values are kept as two parallel lists so Unity can serialize them, which
            /// means an entry at a given index in one list belongs with the same index in the
            /// other.
            /// </summary>
            [SerializeField]
            private List<string> ExtensionValueKeys;

            [SerializeField]
            private List<ExtensionValue> ExtensionValues;

            public List<VirtualCoin> VirtualCoins;
            /// <summary>
            /// Unity's serializer does not store dictionaries, so this lookup is kept outside the
            /// saved state; the key and value lists beside it are what gets persisted.
            /// </summary>
            private Dictionary<string, ExtensionValue> keyToValue;

            public Dictionary<string, ExtensionValue> KeyToValue => default;
            public List<string> Keys => default;
            public List<ExtensionValue> Values => default;

            public ExtensionValue this[string key] => default;

            public void AddValue(string key, ExtensionValue value) { }

            public bool HasKey(string key)
            {
                return default;
            }

            public int GetBest(string key, int defaultValue = 0)
            {
                return default;
            }

            public int GetTotal(string key, int defaultValue = 0)
            {
                return default;
            }
        }

        [Serializable]
        public class ExtensionValue
        {
            public int Best;
            public int Total;

            public bool RegisterNewParam(int value, BestIs bestIs)
            {
                return default;
            }
        }

        [Serializable]
        public class VirtualCoin
        {
            [SerializeField] private string key;
            [SerializeField] private long accumulation;
            [SerializeField] private long current;
            public string Key => default;
            /// <summary>
            /// The setters are internal, so code outside this assembly can read the balances but
            /// cannot assign them directly.
            /// </summary>
            public long Accumulation { get => default; internal set { } }
            public long Current { get => default; internal set { } }
            /// <summary>
            /// Listeners subscribed here hold references to their targets until they unsubscribe.
            /// </summary>
            public event Action OnChanged;

            internal void EarnVirtualCoin(int value) { }

            internal bool SpendVirtualCoin(int value)
            {
                return default;
            }
        }

#endregion

#region DebugManager

        [ContextMenu("DebugUserData")]
        public void DebugUserData() { }

#endregion
    }
}
