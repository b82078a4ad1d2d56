/*
 * Keeps a player's lifetime and per-day play statistics, login streaks, ad counts, per-key
 * extension values and virtual coin balances in one serializable UserData object, persisted as
 * JSON under a single key of the SaveData store. Init must run first: it loads the saved JSON or
 * starts empty, and every getter reads data, which is null until then. Most mutators change data
 * and then call SaveData, which writes the JSON and then saves each bound store. ResetData
 * replaces data, clears the bound stores, then saves. Dates are kept as invariant-culture text and
 * parsed back on each property read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalreLia.RemoteConfig;
using TalreLia.Storages;
using UnityEngine;

namespace TalreLia.User
{
    public class UserDataManager : SettingsObject<UserDataManager>, IInitializable
    {
        /// <summary>
        /// Fourteen digits with no fraction or zone, so a stored date comes back truncated to the
        /// whole second and with DateTimeKind.Unspecified.
        /// </summary>
        private const string DateTimeFormat = "yyyyMMddHHmmss";

        [SerializeField] private ConversionValueType conversionValueType;
        private const string ConversionValueTypeKey = "conversion_value_type";
        [SerializeField] private List<int> scoreGroups;
        /// <summary>
        /// Kept outside UserData, so SaveData never writes it and it counts only games added since
        /// this instance was created.
        /// </summary>
        [NonSerialized] private int currentGames;

        /// <summary>
        /// Null until LoadData runs in Init.
        /// </summary>
        [NonSerialized] private UserData data;
        private const string UserDataKey = "UserData";

        /// <summary>
        /// Stores saved and cleared with the user data (see Bind).
        /// </summary>
        [NonSerialized] private List<KeyValueStore> boundStores = new List<KeyValueStore>();
        [NonSerialized] private DateTime openDate;

        public static UserDataManager Default => Instance;

        #region Properties

        /// <summary>
        /// Read on each access; the serialized field is only the fallback passed to the remote
        /// lookup.
        /// </summary>
        public ConversionValueType ConversionValueType =>
            (ConversionValueType)RemoteConfigManager.Instance.GetInt(ConversionValueTypeKey, (int)conversionValueType);

        #endregion

        private bool IsFirstLogin()
        {
            // ToDate yields default for a null or empty string, so a fresh UserData counts as a
            // first login until Login stamps the date.
            return data.FirstLoginDate == default;
        }

        /// <summary>
        /// LoadData must come before the version check because it replaces data. The install
        /// version is stamped once; later runs keep the first one found in storage.
        /// </summary>
        public void Init()
        {
            LoadData();
            openDate = SystemTime.Now();
            if (string.IsNullOrEmpty(data.FirstInstallVersion))
            {
                data.FirstInstallVersion = Application.version;
                SaveData();
            }
        }

        /// <summary>
        /// The store is saved with the user data and cleared with it.
        /// </summary>
        public void Bind(KeyValueStore store)
        {
            boundStores.Add(store);
        }

        #region Acquire Data

        [Obsolete]
        public List<string> ExtensionValueKeys => data.Keys;

        public int GetTotalGames() { return data.TotalGames; }

        public int GetTotalClearedGames() { return data.TotalClearedGames; }

        public int GetCurrentGames() { return currentGames; }

        public int GetTotalLoginDays() { return data.TotalLoginDays; }

        public int GetContinuousLoginDays() { return data.ContinuousLoginDays; }

        public int GetGamesOfTheDay() => data.GamesOfTheDay;

        public int GetRewardsOfTheDay() => data.RewardsOfTheDay;

        /// <summary>
        /// Measured from the first Login, not from Init; before any Login the base is DateTime's
        /// default, so the span covers almost the whole current date.
        /// </summary>
        public TimeSpan GetTimeSpanFromInstall() => SystemTime.Now() - data.FirstLoginDate;

        public TimeSpan GetTimeSpanFromOpen() => SystemTime.Now() - openDate;

        /// <summary>
        /// TotalGames minus the snapshot taken at the last interstitial: with 12 games now and 9
        /// then, this returns 3. Before any interstitial the snapshot is 0, so it equals
        /// TotalGames.
        /// </summary>
        public int GetGamesFromLastInterstitial() => data.TotalGames - data.GamesAtLastInterstitial;

        public TimeSpan GetTimeSpanFromLastInterstitial() => SystemTime.Now() - data.LastInterstitialDate;

        public TimeSpan GetTimeSpanFromLastReward() => SystemTime.Now() - data.LastRewardDate;

        public int IncrementTotalSessions()
        {
            ++data.TotalSessions;
            SaveData();
            return data.TotalSessions;
        }

        public int GetBestScore() { return data.BestScore; }

        public int GetTotalScore() { return data.TotalScore; }

        public int GetTotalContinues() { return data.TotalContinues; }

        public int GetTotalValue(string key) { return data.GetTotal(key); }

        public int GetBestValue(string key) { return data.GetBest(key); }

        /// <summary>
        /// Linear search by key; a missing coin is created and appended but not saved here, so it
        /// reaches storage with the next SaveData.
        /// </summary>
        public VirtualCoin GetVirtualCoin(string key)
        {
            var coin = data.VirtualCoins.Find(c => c.Key == key);
            if (coin == null)
            {
                coin = new VirtualCoin(key);
                data.VirtualCoins.Add(coin);
            }

            return coin;
        }

        public bool TryGetVirtualCoin(ConversionValueType type, out VirtualCoin coin)
        {
            // Matches the enum name as the key and never creates a coin, so only coins created
            // under that exact name are found.
            coin = data.VirtualCoins.Find(c => c.Key == type.ToString());
            return coin != null;
        }

        public void EarnVirtualCoin(VirtualCoin coin, int value)
        {
            coin.EarnVirtualCoin(value);
            SaveData();
        }

        public bool SpendVirtualCoin(VirtualCoin coin, int value)
        {
            // Data is saved even when the spend fails and nothing changed.
            var spent = coin.SpendVirtualCoin(value);
            SaveData();
            return spent;
        }

        [Obsolete]
        public int[] BestExtensionValue => data.Values.Select(v => v.Best).ToArray();

        [Obsolete]
        public int[] TotalExtensionValue => data.Values.Select(v => v.Total).ToArray();

        /// <summary>
        /// The live cache; writes to it are not mirrored into the serialized lists, so SaveData
        /// does not persist them.
        /// </summary>
        public Dictionary<string, ExtensionValue> AllExtensionValues => data.KeyToValue;

        #endregion

        /// <summary>
        /// Counts a new calendar day as a login day, continuing the run of days when the last login
        /// was yesterday; returns whether this is the first login of the day.
        /// </summary>
        public bool Login()
        {
            var now = SystemTime.Now();
            if (IsFirstLogin())
            {
                data.FirstLoginDate = now;
            }

            // Compared by calendar date only. On a first login the stored date is the default, so
            // the day is new and the run starts at 1.
            var last = data.LastLoginDate.Date;
            var isNewDay = last != now.Date;
            if (isNewDay)
            {
                ++data.TotalLoginDays;
                // Last login yesterday with a run of 4 gives 5; a gap of two or more days resets
                // it to 1.
                data.ContinuousLoginDays = last == now.Date.AddDays(-1) ? data.ContinuousLoginDays + 1 : 1;
                // The daily counters reset only on this path, so they cover the calendar day of
                // the last login rather than a rolling 24 hours.
                data.GamesOfTheDay = 0;
                data.RewardsOfTheDay = 0;
            }

            data.LastLoginDate = now;
            SaveData();
            return isNewDay;
        }

        /// <summary>
        /// delta goes to every counter, and to the cleared count only on success: with 10 games and
        /// 7 cleared, a success with delta 1 gives 11 and 8; returns the new TotalGames.
        /// </summary>
        public int IncrementGamePlayCount(bool isSuccess, int delta = 1)
        {
            data.TotalGames += delta;
            if (isSuccess)
            {
                data.TotalClearedGames += delta;
            }

            currentGames += delta;
            data.GamesOfTheDay += delta;
            SaveData();
            return data.TotalGames;
        }

        public void IncrementContinueCount(int delta = 1)
        {
            data.TotalContinues += delta;
            SaveData();
        }

        public int IncrementInterstitialCount()
        {
            ++data.TotalInterstitials;
            // Snapshot read by GetGamesFromLastInterstitial.
            data.GamesAtLastInterstitial = data.TotalGames;
            data.LastInterstitialDate = SystemTime.Now();
            SaveData();
            return data.TotalInterstitials;
        }

        public int IncrementRewardCount()
        {
            ++data.TotalRewards;
            ++data.RewardsOfTheDay;
            data.LastRewardDate = SystemTime.Now();
            SaveData();
            return data.TotalRewards;
        }

        [Obsolete]
        public bool RegisterScore(int score, int continueCount)
        {
            // Strict comparison, so a tie is not a new best; BestScore starts at 0, so a score of
            // 0 or below never becomes best.
            var isBest = data.BestScore < score;
            if (isBest)
            {
                data.BestScore = score;
            }

            data.TotalScore += score;
            data.TotalContinues += continueCount;
            SaveData();
            return isBest;
        }

        [Obsolete]
        public bool RegisterParameter(string key, int param, BestIs bestIs = BestIs.Highest)
        {
            // An existing value is changed in place. A new one seeds Best at the far end for the
            // chosen direction, so the first param becomes best unless it equals that extreme.
            var value = data.HasKey(key) ? data[key] : new ExtensionValue { Best = bestIs == BestIs.Highest ? int.MinValue : int.MaxValue };
            var isBest = value.RegisterNewParam(param, bestIs);
            AddValue(key, value);
            return isBest;
        }

        /// <summary>
        /// A stage's play as the stage scores report it: a play counted (cleared or not), and the
        /// stage's value under its name: Total its plays, Best its best score.
        /// </summary>
        internal void AddFail(string stageName) => AddStagePlay(stageName, false, 0);

        /// <summary>
        /// oldBest is not used; newBest is written as Best without comparing it to the stored best.
        /// </summary>
        internal void AddSuccess(string stageName, long oldBest, long newBest) => AddStagePlay(stageName, true, newBest);

        internal void AddSkip(string stageName) => AddStagePlay(stageName, false, 0);

        /// <summary>
        /// Fail and skip both count as uncleared plays. Data is saved through
        /// IncrementGamePlayCount, so the AddValue call on data here does not save.
        /// </summary>
        private void AddStagePlay(string stageName, bool isSuccess, long best)
        {
            // A new value starts with Best and Total at 0.
            var value = data.HasKey(stageName) ? data[stageName] : new ExtensionValue();
            ++value.Total;
            if (isSuccess)
            {
                // The long is narrowed to int.
                value.Best = (int)best;
            }

            data.AddValue(stageName, value);
            IncrementGamePlayCount(isSuccess);
        }

        public void AddValue(string key, ExtensionValue value)
        {
            data.AddValue(key, value);
            SaveData();
        }

        private void LoadData()
        {
            // A missing or empty entry gives a fresh UserData; otherwise JsonUtility fills the
            // serialized fields and the key cache is rebuilt on first use.
            var json = DataManager<SaveData>.Value.Get(UserDataKey, "");
            data = string.IsNullOrEmpty(json) ? new UserData() : JsonUtility.FromJson<UserData>(json);
        }

        public void SaveData()
        {
            // UserData is written first, then each bound store in the order Bind added it.
            DataManager<SaveData>.Value.Set(UserDataKey, JsonUtility.ToJson(data));
            boundStores.ForEach(store => store.Save());
        }

        [ContextMenu("ResetData")]
        public void ResetData()
        {
            // openDate and currentGames are untouched, and FirstInstallVersion stays empty until
            // the next Init stamps it.
            data = new UserData();
            // Clearing comes before SaveData so the stores save their emptied state.
            boundStores.ForEach(store => store.Clear());
            SaveData();
        }

#region Nested

        /// <summary>
        /// JsonUtility serializes fields, not properties, so each DateTime property has a text
        /// field behind it.
        /// </summary>
        [Serializable]
        private class UserData
        {
            public DateTime FirstLoginDate
            {
                get => ToDate(firstLongDateString);
                set => firstLongDateString = ToText(value);
            }

            public DateTime LastLoginDate
            {
                get => ToDate(lastLongDateString);
                set => lastLongDateString = ToText(value);
            }

            public DateTime LastInterstitialDate
            {
                get => ToDate(lastInterstitialDateString);
                set => lastInterstitialDateString = ToText(value);
            }

            public DateTime LastRewardDate
            {
                get => ToDate(lastRewardDateString);
                set => lastRewardDateString = ToText(value);
            }

            public int TotalGames;
            public int TotalClearedGames;
            public int TotalSessions;
            public int TotalLoginDays = 0;
            public int ContinuousLoginDays = 0;

            [SerializeField] 
            private string firstLongDateString;

            [SerializeField] 
            private string lastLongDateString;

            [SerializeField]
            private string lastInterstitialDateString;

            [SerializeField]
            private string lastRewardDateString;

            public int BestScore;
            public int TotalScore;
            public int TotalContinues;
            public int TotalInterstitials;
            public int TotalRewards;
            public int GamesAtLastInterstitial;
            public int GamesOfTheDay;
            public int RewardsOfTheDay;
            public string FirstInstallVersion;

            /// <summary>
            /// A dictionary is not serializable by JsonUtility, so keys and values are two parallel
            /// lists paired by index.
            /// </summary>
            [SerializeField]
            private List<string> ExtensionValueKeys = new List<string>();

            [SerializeField]
            private List<ExtensionValue> ExtensionValues = new List<ExtensionValue>();

            public List<VirtualCoin> VirtualCoins = new List<VirtualCoin>();
            /// <summary>
            /// Not serialized; built from the lists on first use after a load.
            /// </summary>
            private Dictionary<string, ExtensionValue> keyToValue;

            public Dictionary<string, ExtensionValue> KeyToValue =>
                keyToValue ??= ExtensionValueKeys.Zip(ExtensionValues, (k, v) => (k, v)).ToDictionary(p => p.k, p => p.v);
            public List<string> Keys => ExtensionValueKeys;
            public List<ExtensionValue> Values => ExtensionValues;

            public ExtensionValue this[string key] => KeyToValue[key];

            /// <summary>
            /// Updates the list entry and the cache together so they stay in step; IndexOf searches
            /// linearly.
            /// </summary>
            public void AddValue(string key, ExtensionValue value)
            {
                var index = ExtensionValueKeys.IndexOf(key);
                if (index < 0)
                {
                    ExtensionValueKeys.Add(key);
                    ExtensionValues.Add(value);
                }
                else
                {
                    ExtensionValues[index] = value;
                }

                // If the cache was not built yet, building it already picks up the key just
                // appended, and this assignment is then a no-op.
                KeyToValue[key] = value;
            }

            public bool HasKey(string key)
            {
                return KeyToValue.ContainsKey(key);
            }

            public int GetBest(string key, int defaultValue = 0)
            {
                return HasKey(key) ? this[key].Best : defaultValue;
            }

            public int GetTotal(string key, int defaultValue = 0)
            {
                return HasKey(key) ? this[key].Total : defaultValue;
            }

            private static DateTime ToDate(string text)
            {
                // Text not in the exact format makes ParseExact throw FormatException.
                return string.IsNullOrEmpty(text) ? default : DateTime.ParseExact(text, DateTimeFormat, CultureInfo.InvariantCulture);
            }

            private static string ToText(DateTime date)
            {
                return date.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        [Serializable]
        public class ExtensionValue
        {
            public int Best;
            public int Total;

            public bool RegisterNewParam(int value, BestIs bestIs)
            {
                // Total adds the value itself, so it is a sum of params, not a count.
                Total += value;
                // Strict on both sides, so a tie is not a best. With Best 5 and value 7, Highest
                // makes 7 the best and returns true, while Lowest returns false.
                var isBest = bestIs == BestIs.Highest ? Best < value : value < Best;
                if (isBest)
                {
                    Best = value;
                }

                return isBest;
            }
        }

        [Serializable]
        public class VirtualCoin
        {
            [SerializeField] private string key;
            /// <summary>
            /// Grows only on earning, so it keeps the lifetime amount while current falls with
            /// spending.
            /// </summary>
            [SerializeField] private long accumulation;
            [SerializeField] private long current;
            public string Key => key;
            public long Accumulation { get => accumulation; internal set => accumulation = value; }
            public long Current { get => current; internal set => current = value; }
            /// <summary>
            /// Raised after each earn and each successful spend, but not on a refused spend.
            /// </summary>
            public event Action OnChanged;

            public VirtualCoin(string key)
            {
                this.key = key;
            }

            public long GetCount() => current;

            /// <summary>
            /// Spends amount when the coin holds it, with the user data saved.
            /// </summary>
            public bool UseAmount(int amount) => Instance.SpendVirtualCoin(this, amount);

            internal void EarnVirtualCoin(int value)
            {
                current += value;
                accumulation += value;
                OnChanged?.Invoke();
            }

            internal bool SpendVirtualCoin(int value)
            {
                // A balance below the amount refuses the spend with no change and no event.
                if (current < value)
                {
                    return false;
                }

                current -= value;
                OnChanged?.Invoke();
                return true;
            }
        }

#endregion

#region DebugManager

        [ContextMenu("DebugUserData")]
        public void DebugUserData() { Debug.Log(JsonUtility.ToJson(data, true)); }

#endregion
    }
}
