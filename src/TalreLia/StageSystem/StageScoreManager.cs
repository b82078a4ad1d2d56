/*
 * Keeps per-stage play records and saved stage data in key-value stores, plus last-played,
 * last-cleared and highest-cleared stage IDs in one shared "Meta" store. Each stage key gets one
 * store, created on first use and cached. Callers are expected to call StartStage before Success:
 * StartStage sets the ScoreSet's isStartStageCalled flag, and only a Success that sees the flag
 * updates clear counts and the best score, then clears the flag. When the cooperation flags are
 * set, progress is also reported to UserDataManager and AnalyticsManager. StageScoreManagers
 * builds instances that differ in name, repository name, cooperation flags and the rule for a
 * better score.
 */
using UnityEngine;
using TalreLia.Storages;
using TalreLia.Analytics;
using TalreLia.User;

namespace TalreLia.StageSystem
{
    /// <summary>
    /// ゲームステージのスコアやプレイ回数を管理するクラス
    /// </summary>
    public class StageScoreManager
    {
        /// <summary>
        /// Made on first use: the normal mode, and the bonus stages' hard mode.
        /// </summary>
        public static StageScoreManager Default => instance ??= StageScoreManagers.CreateForEasyMode();
        /// <summary>
        /// Built from the repository named by BonusKey, so its records stay apart from Default's,
        /// and GetStageName gives its stages names such as "Bonus_S5".
        /// </summary>
        public static StageScoreManager BonusStage => bonusStageInstance ??= StageScoreManagers.CreateForHardMode();
        public string Name => name;

        /// <summary>
        /// Read when a stage store is first created, so changing it later does not bind stores that
        /// are already cached; it is also checked on every report to the user data.
        /// </summary>
        public bool CoorperateWithUserDataManager { get; set; }
        public bool CoorperateWithAnalyticsManager { get; set; }

        /// <summary>
        /// Each of the three stage IDs reads -1 until it is first set, and every set saves the meta
        /// store at once.
        /// </summary>
        public int LastPlayStageID
        {
            get => metaDataStore.Get(LastPlayStageIDKey, -1);
            set => metaDataStore.Set(LastPlayStageIDKey, value).Save();
        }
        public int LastClearStageID
        {
            get => metaDataStore.Get(LastClearStageIDKey, -1);
            set => metaDataStore.Set(LastClearStageIDKey, value).Save();
        }
        public int MaxClearStageID
        {
            get => metaDataStore.Get(MaxClearStageIDKey, -1);
            set => metaDataStore.Set(MaxClearStageIDKey, value).Save();
        }

        public const string DefaultKey = "Normal";

        private static StageScoreManager instance;

        public const string BonusKey = "Bonus";

        private static StageScoreManager bonusStageInstance;

        private KeyValueStore metaDataStoreValue;
        /// <summary>
        /// Created on first access, so kvsRepository must be assigned before any of the stage ID
        /// properties are read or set.
        /// </summary>
        private KeyValueStore metaDataStore => metaDataStoreValue ??= kvsRepository.CreateNewInstance(MetaDataKey);
        /// <summary>
        /// One store per stage key; the store holds both that stage's ScoreSet and its saved stage
        /// data.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, KeyValueStore> scoreStores = new System.Collections.Generic.Dictionary<string, KeyValueStore>();
        /// <summary>
        /// Called as isBetterScore(currentBest, newScore); a true result makes newScore the new
        /// best.
        /// </summary>
        internal System.Func<long, long, bool> isBetterScore;
        internal IKeyValueStoreRepository kvsRepository;
        internal string name;

        private const string LastPlayStageIDKey = "LastPlayStageID";
        private const string LastClearStageIDKey = "LastClearStageID";
        private const string MaxClearStageIDKey = "MaxClearStageID";
        private const string MetaDataKey = "Meta";
        private const string SkipStageEventName = "stage_skip";

        private readonly EventKey<string> SkipStageKey = new EventKey<string>("stage");

        private const string DataSuffix = ".Data";

        /// <summary>
        /// ステージキーを作成する
        /// </summary>
        protected virtual string ToKVSKey(int stageId) => stageId.ToString();

        /// <summary>
        /// Looks up the cache first; otherwise creates the store, binds it to the user data when
        /// cooperation is on, and caches it, so binding happens once per key.
        /// </summary>
        private KeyValueStore GetStore(int stageId)
        {
            var key = ToKVSKey(stageId);
            if (scoreStores.ContainsKey(key))
            {
                return scoreStores[key];
            }
            else
            {
                var store = kvsRepository.CreateNewInstance(key);

                if (CoorperateWithUserDataManager)
                {
                    UserDataManager.Default.Bind(store);
                }

                scoreStores.Add(key, store);

                return store;
            }
        }

        private string GetStageName(int stageId)
        {
            string name;

            // Reference check against the static Default instance: for stage 5, Default gives
            // "S5", while a manager named "Bonus" gives "Bonus_S5".
            if(this == instance)
            {
                name = "S" + ToKVSKey(stageId);
            }
            else
            {
                name = this.name + "_S" + ToKVSKey(stageId);
            }

            return name;
        }

        /// <summary>
        /// ステージのプレイを開始する時に呼ぶ
        /// </summary>
        public void StartStage(int stageId)
        {
            // An absent record starts as an empty ScoreSet; only the start flag changes, and the
            // counts stay as they were.
            var scoreStore = GetStore(stageId);
            var key = ToKVSKey(stageId);
            var scoreSet = scoreStore.Get<ScoreSet>(key, new ScoreSet());
            scoreSet.isStartStageCalled = true;

            scoreStore.Set(key, scoreSet);

            if (CoorperateWithAnalyticsManager)
            {
                AnalyticsManager.Default.LogEvent(GetStageName(stageId) + "_Play", EventParameter.Empty);
            }
            
            // Also saves the meta store through the property setter.
            this.LastPlayStageID = stageId;
        }

        /// <summary>
        /// ゲーム内で失敗した際に呼ぶ。
        /// </summary>
        public void Fail(int stageId)
        {
            // Fail leaves the start flag set, so a later Success for the same start still counts
            // as a clear.
            var scoreStore = GetStore(stageId);
            var key = ToKVSKey(stageId);
            var scoreSet = scoreStore.Get<ScoreSet>(key, new ScoreSet());

            // 失敗したがStartStageが呼ばれていない場合はスコアを零に。
            if (scoreSet.isStartStageCalled == false)
            {
                // With no StartStage before this Fail, the last score and last continue count are
                // reset to 0 before the play is counted.
                scoreSet.lastScore = 0;
                scoreSet.lastContinueCount = 0;
            }

            // プレイしたことにする
            ++scoreSet.playCount;

            scoreStore.Set(key, scoreSet);

            var stageName = GetStageName(stageId);

            if (CoorperateWithUserDataManager)
            {
                var user = UserDataManager.Default;

                user.AddFail(stageName);
            }
        }

        /// <summary>
        /// ゲーム内で成功した際に呼ぶ。
        /// </summary>
        public bool Success(int stageId, long score, int continueCount)
        {
            bool isClear = false;

            var key = ToKVSKey(stageId);
            var scoreStore = GetStore(stageId);
            // Without the start flag, this Success leaves the ScoreSet untouched and takes the
            // else branch.
            var isStartCalled = scoreStore.Get<ScoreSet>(key, new ScoreSet()).isStartStageCalled;

            if (isStartCalled)
            {
                var scoreSet = scoreStore.Get<ScoreSet>(key, new ScoreSet());
                var oldBest = scoreSet.bestScore;

                ++scoreSet.playCount;
                ++scoreSet.clearCount;
                // Clearing the flag means a second Success without a new StartStage is not counted
                // again.
                scoreSet.isStartStageCalled = false;

                scoreSet.lastScore = score;
                scoreSet.lastContinueCount = continueCount;
                scoreSet.totalScore += score;
                scoreSet.totalContinueCount += continueCount;

                // The first recorded clear always sets best, so isBetterScore's rule against zero
                // is not applied to it; plays that failed or skipped set no best.
                if (scoreSet.clearCount == 1)
                {
                    scoreSet.bestScore = score;
                }
                else
                {
                    // With the higher-is-better rule, a best of 100 and a score of 120 gives a new
                    // best of 120; a score of 0 never replaces a best after the first clear.
                    if (isBetterScore(scoreSet.bestScore, score))
                    {
                        scoreSet.bestScore = score;
                    }
                }

                // A true StageData.IsExit counts the stage as cleared; otherwise the stage's saved
                // data decides through CheckIsClear.
                if (StageData.IsExit(stageId))
                {
                    isClear = true;
                }
                else
                {
                    var data = LoadStageData<StageData>(stageId);

                    isClear = data.CheckIsClear();
                }

                scoreStore.Set(key, scoreSet);

                var stageName = GetStageName(stageId);

                // 必要であればゲーム経過を通知
                if (CoorperateWithUserDataManager)
                {
                    var user = UserDataManager.Default;

                    // oldBest was read before the update, so the user data gets both the previous
                    // best and the new one.
                    user.AddSuccess(stageName, oldBest, scoreSet.bestScore);
                }

                if (CoorperateWithAnalyticsManager)
                {
                    // Uses the plain stage number here, not the prefixed name from GetStageName.
                    AnalyticsManager.Default.LogLevelSuccess(stageId.ToString(), score);
                }
            }
            // もしもスタートが呼ばれていないならこっそり成功しとく。
            else
            {
                // Reports the score as both the old and the new best; isClear stays false, so the
                // clear IDs are not changed and false is returned.
                if (CoorperateWithUserDataManager)
                {
                    var user = UserDataManager.Default;

                    user.AddSuccess(GetStageName(stageId), score, score);
                }
            }

            if (isClear)
            {
                // LastClearStageID follows every clear, while MaxClearStageID only grows: with a
                // max of 7, clearing stage 4 sets the last ID to 4 and keeps the max at 7.
                this.LastClearStageID = stageId;
                if (stageId > MaxClearStageID)
                {
                    this.MaxClearStageID = stageId;
                }
            }

            return isClear;
        }

        /// <summary>
        /// ステージをスキップする際に呼ぶ。
        ///
        /// プレイ回数はインクリメントされます
        /// </summary>
        public void SkipStage(int stageId)
        {
            // Counts a play and clears the start flag but adds no clear, so the best score and
            // clear count are unchanged.
            var scoreStore = GetStore(stageId);
            var key = ToKVSKey(stageId);
            var scoreSet = scoreStore.Get<ScoreSet>(key, new ScoreSet());

            scoreSet.isStartStageCalled = false;
            ++scoreSet.playCount;

            scoreStore.Set(key, scoreSet);

            if (CoorperateWithAnalyticsManager)
            {
                AnalyticsManager.Default.LogEvent(GetStageName(stageId) + "_Skip", EventParameter.Empty);
            }

            if (CoorperateWithUserDataManager)
            {
                var user = UserDataManager.Default;

                user.AddSkip(GetStageName(stageId));
            }
        }

        /// <summary>
        /// 現在の難易度でステージを一度でもプレイしたか
        /// </summary>
        public bool HasScoreSet(int stageId)
        {
            var key = ToKVSKey(stageId);
            var scoreSetStore = GetStore(stageId);

            // True once StartStage, Fail, SkipStage or a flagged Success has written the record;
            // calling this also creates and caches the stage's store.
            return scoreSetStore.Has(key);
        }

        /// <summary>
        /// ステージのスコアを取得する
        /// </summary>
        public ScoreSet GetScoreSet(int stageId)
        {
            var key = ToKVSKey(stageId);
            var scoreSetStore = GetStore(stageId);

            // An absent record comes back as a new, all-zero ScoreSet.
            return scoreSetStore.Get<ScoreSet>(key, new ScoreSet());
        }

        public long GetBestScore(int stageId, long defaultValue = 0)
        {
            var key = ToKVSKey(stageId);
            var store = GetStore(stageId);
            var scoreSet = store.Get<ScoreSet>(key, new ScoreSet());

            // Uses clearCount, not bestScore, to tell if a best exists, because a best of 0 is a
            // valid value and only a clear sets it.
            return scoreSet.clearCount == 0 ? defaultValue : scoreSet.bestScore;
        }

        /// <summary>
        /// ステージ情報をセーブする
        /// </summary>
        public void SaveStageData(int stageId, object data)
        {
            // The ".Data" suffix keeps stage data apart from the ScoreSet entry in the same store:
            // for stage 5, the entries are "5" and "5.Data".
            var key = ToKVSKey(stageId) + DataSuffix;
            var scoreSetStore = GetStore(stageId);

            // Unlike the score updates, this saves the store at once.
            scoreSetStore.Set(key, data).Save();
        }

        /// <summary>
        /// ステージ情報をロードする
        /// </summary>
        public T LoadStageData<T>(int stageId)
        {
            var key = ToKVSKey(stageId) + DataSuffix;
            var scoreSetStore = GetStore(stageId);

            // Passes no default value, so what an absent entry returns depends on the store's Get.
            return scoreSetStore.Get<T>(key);
        }

        /// <summary>
        /// ステージ情報を削除する
        /// </summary>
        public void DeleteStageData(int stageId)
        {
            var key = ToKVSKey(stageId) + DataSuffix;
            var scoreSetStore = GetStore(stageId);

            scoreSetStore.Delete(key);
        }
    }

    /// <summary>
    /// Each factory sets the repository name equal to the manager name.
    /// </summary>
    public class StageScoreManagers
    {
        /// <summary>
        /// スコアがより低い方がよいゲーム用のメニュー項目を作成する。
        /// これによって作成したアイテムはスコアデータを保存する。
        /// </summary>
        public static StageScoreManager CreateLowerIsBetter(string name = StageScoreManager.DefaultKey)
        {
            var menu = new StageScoreManager()
            {
                CoorperateWithUserDataManager = false,
                CoorperateWithAnalyticsManager = false,
                name = name,
                isBetterScore = (pre, next) =>
                {
                    // Lower is better: with a best of 30, a score of 25 replaces it, 35 does not,
                    // and 0 never does.
                    return next != 0 && next < pre;
                },
                kvsRepository = KeyValueStoreRepositories.CreateJsonFileRepository(name),
            };

            return menu;
        }

        /// <summary>
        /// ハードモードのステージクリア状態を保存するインスタンスを生成する。
        ///
        /// 保存先は場所は通常のStageScoreManager.Default(普通のモード)と同一
        /// </summary>
        public static StageScoreManager CreateForHardMode()
        {
            var instance = new StageScoreManager()
            {
                CoorperateWithUserDataManager = true,
                CoorperateWithAnalyticsManager = true,
                name = TalreLia.StageSystem.StageScoreManager.BonusKey,
                isBetterScore = (pre, next) =>
                {
                    // Higher is better, with both cooperation flags on.
                    return next != 0 && pre < next;
                },
                kvsRepository = KeyValueStoreRepositories.CreateJsonFileRepository(TalreLia.StageSystem.StageScoreManager.BonusKey),
            };

            return instance;
        }

        /// <summary>
        /// イージーモードのステージクリア状態を保存するインスタンスを生成する。
        ///
        /// 保存先は場所は通常のStageScoreManager.Default(普通のモード)と同一
        /// </summary>
        public static StageScoreManager CreateForEasyMode()
        {
            var instance = new StageScoreManager()
            {
                CoorperateWithUserDataManager = true,
                CoorperateWithAnalyticsManager = true,
                name = TalreLia.StageSystem.StageScoreManager.DefaultKey,
                isBetterScore = (pre, next) =>
                {
                    // Same rule and flags as the hard mode, but named and stored under DefaultKey.
                    return next != 0 && pre < next;
                },
                kvsRepository = KeyValueStoreRepositories.CreateJsonFileRepository(TalreLia.StageSystem.StageScoreManager.DefaultKey),
            };

            return instance;
        }

        /// <summary>
        /// ステージ情報ベースで動かないステージスコアマネージャを作成する。
        /// </summary>
        public static StageScoreManager CreateForNoCoorperation(string name = StageScoreManager.DefaultKey)
        {
            // Higher is better, with no binding to user data and no analytics.
            var menu = new StageScoreManager()
            {
                CoorperateWithUserDataManager = false,
                CoorperateWithAnalyticsManager = false,
                name = name,
                isBetterScore = (pre, next) =>
                {
                    return next != 0 && pre < next;
                },
                kvsRepository = KeyValueStoreRepositories.CreateJsonFileRepository(name),
            };

            return menu;
        }
    }
}
