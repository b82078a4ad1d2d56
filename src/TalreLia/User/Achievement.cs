/*
 * Defines one achievement from inspector-set fields: a type, a comparison, a project key, a flag
 * for prefixing that key, and a target stage. GetKey builds an identifying key from those fields,
 * and Equals and GetHashCode compare the same fields. IsCompleted sends a given progress value to
 * a count comparison chosen by type. GetCurrentValue reads progress from
 * StageScoreManager.Default. The description comes from the base class or from localization.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TalreLia.StageSystem;

namespace TalreLia.User
{
    public class Achievement : AchievementBase
    {
        /// <summary>
        /// Selects which check IsCompleted runs and which value GetCurrentValue reads.
        /// </summary>
        [SerializeField]
        private AchievementType type;
        [SerializeField]
        private Calculator.CompareOperation compare;
        /// <summary>
        /// Empty until GetKey first fills it; IsMatchedKey and Equals compare against it.
        /// </summary>
        [SerializeField]
        private string projectKey;
        [SerializeField]
        private bool useProjectIDKey;
        /// <summary>
        /// Part of the key and of equality; for TotalGames it is the stage whose play count is
        /// read.
        /// </summary>
        [SerializeField]
        private int targetAchievementStage;
        private bool isUsedSpecialDescription;

        /// <summary>
        /// The last six members have no explicit numbers, so they take 103 to 108 after
        /// TotalExtensionParam = 102. Renumbering any member changes what serialized data refers
        /// to.
        /// </summary>
        public enum AchievementType
        {
            // 総数系
            TotalGames = 2,
            TotalLoginDays = 12,
            ContinuousLoginDays = 13,

            // スコア系
            BestScore = 21,
            TotalScore = 22,

            // コンティニュー回数
            TotalContinueTimes = 32,

            // 拡張系
            BestExtensionParam = 101,
            TotalExtensionParam = 102,

            // 日毎・連続系
            ConsecutiveStaminaRecoveryCountAchievementType,
            ConsecutiveRewardVideoWatchCountAchievementType,
            PlayCountOfEachDayAchievementType,
            AchievedPostCountOfTheDayAchievementType,
            RewardVideoWatchCountOfTheDayAchievementType,
            StaminaRecoveryCountOfTheDayAchievementType,
        }

        /// <summary>
        /// An empty key matches every achievement, any other its project key.
        /// </summary>
        public bool IsMatchedKey(string key) => string.IsNullOrEmpty(key) || key == projectKey;

        /// <summary>
        /// Fills projectKey once if empty; key itself is built on first use and rebuilt when
        /// refresh is true, otherwise the cached value is returned.
        /// </summary>
        public override string GetKey(bool refresh = false)
        {
            // projectKeyのセーブ
            if (string.IsNullOrEmpty(projectKey))
            {
                if (useProjectIDKey)
                {
                    Debug.LogWarning("続ける場合は新たなキーを\"Achievement\"に登録しください\nError数字 : " + type);
                    // Falls back to Default's name, "Normal", after logging a warning.
                    projectKey = StageScoreManager.Default.Name;
                }
                else
                {
                    projectKey = type.ToString();
                }
            }

            if (refresh || key == null)
            {
                // With type BestScore and target stage 3, the key is "BestScore/3"; with
                // useProjectIDKey set and the project key "Normal", it is "Normal/BestScore/3".
                key = useProjectIDKey ? this.projectKey + "/" + type.ToString() : type.ToString();
                key += "/" + targetAchievementStage;
            }

            return key;
        }

        public AchievementType Type => this.type;
        public Calculator.CompareOperation Compare => this.compare;

        public override bool Equals(object obj)
        {
            var other = obj as Achievement;

            if (other == null)
            {
                return false;
            }

            // ProjectIDKeyにが両方空白ならEquals OR ProjectIDKeyが一致する
            var isSameProjectIDKey = (string.IsNullOrEmpty(projectKey) && string.IsNullOrEmpty(other.projectKey)) || projectKey == other.projectKey;

            // useProjectIDKey is not compared, so two achievements that differ only in that flag
            // are equal.
            return type == other.type && isSameProjectIDKey && other.targetAchievementStage == targetAchievementStage && compare == other.compare;
        }

        public override int GetHashCode()
        {
            // Leaves out projectKey, since Equals takes a null and an empty one as the same.
            return type.GetHashCode() ^ compare.GetHashCode() ^ targetAchievementStage.GetHashCode();
        }

        /// <summary>
        /// そのアチーブメントが解除済みか
        /// </summary>
        public override bool IsCompleted(int value, string key)
        {
            bool state;

            // The six day and count types in the last enum group reach the default branch and are
            // never completed.
            switch (Type)
            {
                case AchievementType.TotalGames:
                    state = IsAchievedGames(value);
                    break;
                case AchievementType.ContinuousLoginDays:
                case AchievementType.TotalLoginDays:
                    state = IsAchievedDays(value);
                    break;
                case AchievementType.BestScore:
                case AchievementType.TotalScore:
                case AchievementType.TotalContinueTimes:
                case AchievementType.BestExtensionParam:
                case AchievementType.TotalExtensionParam:	//for Spin
                    // The score, continue and extension types all use the same count comparison.
                    state = IsAchievedScore(value);
                    break;
                default:
                    state = false;
                    break;
            }

            return state;
        }

        /// <summary>
        /// アチーブメントの説明文を取得する
        /// </summary>
        public override string GetDescription()
        {
            // A non-empty description from the base class wins over the localized lookup.
            var description = base.GetDescription();

            if (string.IsNullOrEmpty(description) == false)
            {
                return description;
            }

            // Every branch leaves key null, so LocalizationManager.Get always receives null here.
            string key = null;

            switch (Type)
            {
                case AchievementType.TotalGames:
                    // Null
                    break;
                case AchievementType.ContinuousLoginDays:
                case AchievementType.TotalLoginDays:
                    // Null
                    break;
                case AchievementType.BestScore:
                case AchievementType.TotalContinueTimes:
                case AchievementType.BestExtensionParam:
                case AchievementType.TotalExtensionParam:
                case AchievementType.TotalScore:
                    // Null
                    break;
                default:
                    Debug.LogWarning("Error Achievement DescriptionKey : " + Type);
                    key = null;
                    break;
            }

            return LocalizationManager.Instance.Get(key);
        }

        /// <summary>
        /// アチーブメントの進行度を取得する
        /// </summary>
        public override string GetRatioText()
        {
            var ratio = GetRatio();

            if ((int)ratio >= (int)ratio + 0.1f)
            {
                ratio = (int)ratio;
            }

            // F0 rounds to whole percent: a ratio of 0.456 becomes 45.6 and shows as "46%".
            return String.Format("{0:F0}%", ratio * 100);
        }

        /// <summary>
        /// その進行度率を取得する(ゲージなどに利用する)
        /// </summary>
        public override float GetRatio()
        {
            // Every branch leaves ratio at 0; an unlisted type also logs a warning.
            float ratio = 0.0f;
            string key = null;

            switch (this.Type)
            {
                case AchievementType.TotalGames:
                    // Null
                    break;
                case AchievementType.ContinuousLoginDays:
                case AchievementType.TotalLoginDays:
                    // Null
                    break;
                case AchievementType.BestScore:
                case AchievementType.TotalScore:
                case AchievementType.TotalContinueTimes:
                case AchievementType.BestExtensionParam:
                case AchievementType.TotalExtensionParam:
                    // Null
                    break;
                default:
                    Debug.LogWarning("Error Achievement RatioKey : " + Type);
                    key = null;
                    break;
            }

            return ratio;
        }

        public int GetCurrentValue(AchievementType type)
        {
            int result = 0;

            // Every type except TotalGames logs a message and returns 0.
            switch(type)
            {
                case AchievementType.TotalGames:
                    // A target stage of -1 falls back to stage 0; only TotalGames is handled and
                    // it reads the stage's play count.
                    if (targetAchievementStage == -1)
                    {
                        result = StageScoreManager.Default.GetScoreSet(0).playCount;
                    }
                    else
                    {
                        result = StageScoreManager.Default.GetScoreSet(targetAchievementStage).playCount;
                    }
                    break;
                default:
                    Debug.Log("Error AchievementType : " + type);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Each check passes the given progress, the inherited value field and the compare setting
        /// to Calculator.CompareCount, in that order.
        /// </summary>
        private bool IsAchievedGames(int games) => Calculator.CompareCount(games, value, compare);

        private bool IsAchievedDays(int days) => Calculator.CompareCount(days, value, compare);

        private bool IsAchievedScore(int score) => Calculator.CompareCount(score, value, compare);
    }
}
