/*
 * Builds the shared EventKey instances that describe each analytics event: its name, its parameter
 * names and, through the generic arguments, their types. Most keys are readonly static fields, set
 * once in the static constructor, which C# runs before any static member of the class is first
 * used. The stage, playthrough and stage-score keys sit in private fields that are filled on the
 * first property read and then cached. Factory methods build a new key on every call, for names
 * with a caller-chosen suffix or item type.
 */
namespace TalreLia.Analytics
{
    public static partial class DefaultEventKeys
    {
        /// <summary>
        /// A key with no parameters, built from a literal that matches EventName.BeginTutorial.
        /// </summary>
        public static readonly EventKey BeginTutorialKey;
        public static readonly EventKey<bool> CompleteTutorialKey;
        /// <summary>
        /// The type arguments line up by position with the names given in the static constructor:
        /// int score, string score group, int continue count.
        /// </summary>
        public static readonly EventKey<int, string, int> PostScoreKey;
        public static readonly EventKey<int> PostBestScoreKey;
        public static readonly EventKey<string> UnlockAchievementKey;
        /// <summary>
        /// Assigned in the static constructor and exposed read-only through
        /// UnlockGroupAchievementKey. It has no readonly modifier, but nothing shown here reassigns
        /// it.
        /// </summary>
        private static EventKey<string, string> unlockGroupAchievementKey;
        public static readonly EventKey<int> PostRateScoreKey;
        public static readonly EventKey FailToShowRateDialogKey;
        /// <summary>
        /// This field and the next four stay null until their property is first read. The lazy
        /// getters below fill them.
        /// </summary>
        private static EventKey<string> startStageKey;
        private static EventKey<string, bool> endStageKey;
        private static EventKey<string> firstStartStageKey;
        private static EventKey<string, int> firstClearStageKey;
        private static EventKey startPlaythroughKey;
        /// <summary>
        /// Same event name as PostScoreKey, but the group comes first and the score is a long.
        /// </summary>
        private static EventKey<string, long, int> postStageScoreKey;
        public static readonly EventKey AdImpression5TimesKey;
        public static readonly EventKey Play10TimesKey;
        /// <summary>
        /// Unlike its neighbours, this name has no Key suffix. Its arguments are, in order: revenue
        /// value, currency code, ad network and ad type.
        /// </summary>
        public static readonly EventKey<double, string, string, string> PaidAdRevenue;
        public static readonly EventKey<string> ShowBannerKey;
        public static readonly EventKey<string> ClickBannerKey;
        public static readonly EventKey StartToLoadInterstitialAdKey;
        public static readonly EventKey<string> FailToLoadInterstitialAdKey;
        public static readonly EventKey<string> StartInterstitialAdKey;
        public static readonly EventKey<string> FailToPlayInterstitialAdKey;
        public static readonly EventKey<string> ClickInterstitialAdKey;
        public static readonly EventKey<string> EndInterstitialAdKey;
        public static readonly EventKey<int> CountInterstitialAdKey;
        public static readonly EventKey<string> NotLoadedInterstitialAdKey;
        public static readonly EventKey StartToLoadRewardAdKey;
        public static readonly EventKey<string> FailToLoadRewardAdKey;
        public static readonly EventKey<string> StartRewardAdKey;
        public static readonly EventKey<string> FailToPlayRewardAdKey;
        public static readonly EventKey<string> ClickRewardAdKey;
        public static readonly EventKey<string, bool> EndRewardAdKey;
        public static readonly EventKey<int> CountRewardAdKey;
        public static readonly EventKey<string> NotLoadedRewardAdKey;
        public static readonly EventKey<string, string> StartCrossPromotionAdKey;
        public static readonly EventKey<string, string> ClickCrossPromotionAdKey;
        public static readonly EventKey<double> IntervalFromLastInterstitialKey;
        public static readonly EventKey<double> IntervalBetweenEndOfInterstitialKey;
        public static readonly EventKey<string, int> GetSkinKey;
        public static readonly EventKey<string> ChangeSkinKey;
        public static readonly EventKey<int, string> ConversionValueEventKey;

        /// <summary>
        /// Returns the instance made in the static constructor. The getter never builds or replaces
        /// it.
        /// </summary>
        public static EventKey<string, string> UnlockGroupAchievementKey {
            get {
                return unlockGroupAchievementKey;
            }
        }

        /// <summary>
        /// Builds a new key on every call, so two calls with the same suffix return different
        /// instances. For example, key "hard" gives the event "post_score_hard" with one int
        /// parameter, "score".
        /// </summary>
        public static EventKey<int> CreateExtKey(string key) {
            return new EventKey<int>(EventName.PostScore + "_" + key, ParameterName.Score);
        }

        /// <summary>
        /// Same pattern on the best-score name: "hard" gives "post_best_score_hard".
        /// </summary>
        public static EventKey<int> CreateExtBestKey(string key) {
            return new EventKey<int>(EventName.PostBestScore + "_" + key, ParameterName.Score);
        }

        public static EventKey<string> StartStageKey {
            get {
                // ?? assigns the field only while it is null. The first read builds the key, and
                // every later read returns that same instance.
                return startStageKey ?? (startStageKey = new EventKey<string>(EventName.StartStage, ParameterName.StageName));
            }
        }

        public static EventKey<string, bool> EndStageKey {
            get {
                // The second parameter name, typed bool, is the literal "clear"; ParameterName has
                // no entry for it.
                return endStageKey ?? (endStageKey = new EventKey<string, bool>(EventName.EndStage, ParameterName.StageName, "clear"));
            }
        }

        public static EventKey<string> FirstStartStageKey {
            get {
                return firstStartStageKey ?? (firstStartStageKey = new EventKey<string>(EventName.StartStageFirst, ParameterName.StageName));
            }
        }

        public static EventKey<string, int> FirstClearStageKey {
            get {
                // The int parameter is named by the literal "failures", after the stage name.
                return firstClearStageKey ?? (firstClearStageKey = new EventKey<string, int>(EventName.ClearStageFirst, ParameterName.StageName, "failures"));
            }
        }

        public static EventKey StartPlaythroughKey {
            get {
                // A parameterless key, cached the same way as the stage keys.
                return startPlaythroughKey ?? (startPlaythroughKey = new EventKey(EventName.StartPlaythrough));
            }
        }

        public static EventKey<string, long, int> PostStageScoreKey {
            get {
                // Parameters in order: group, score, continue count. PostScoreKey uses the same
                // event name but puts the score first.
                return postStageScoreKey ?? (postStageScoreKey = new EventKey<string, long, int>(EventName.PostScore, ParameterName.ScoreGroup, ParameterName.Score, ParameterName.ContinueCount));
            }
        }

        /// <summary>
        /// string.Format fills both templates. For example, type "coin" gives the event "coin_get"
        /// with parameters "coin_id" (string) and "value" (int). A new instance is made on each
        /// call.
        /// </summary>
        public static EventKey<string, int> CreateGetAnyItemEventKey(string inGameItemType) {
            return new EventKey<string, int>(string.Format(EventName.GetAnyItem, inGameItemType), string.Format(ParameterName.AnyItemId, inGameItemType), "value");
        }

        /// <summary>
        /// Same as the get factory, using the consume template: "coin" gives "coin_consume",
        /// "coin_id" and "value".
        /// </summary>
        public static EventKey<string, int> CreateConsumeAnyItemEventKey(string inGameItemType) {
            return new EventKey<string, int>(string.Format(EventName.ConsumeAnyItem, inGameItemType), string.Format(ParameterName.AnyItemId, inGameItemType), "value");
        }

        /// <summary>
        /// Runs once, before the first access to any static member. Readonly fields can be assigned
        /// only here or in their declarations. The order of these assignments does not matter,
        /// because each one reads only constants and properties that return literals.
        /// </summary>
        static DefaultEventKeys() {
            BeginTutorialKey = new EventKey("begin_tutorial");
            // The literal matches EventName.CompleteTutorial. The bool parameter is named by
            // ParameterName.Success.
            CompleteTutorialKey = new EventKey<bool>("complete_tutorial", ParameterName.Success);
            PostScoreKey = new EventKey<int, string, int>(EventName.PostScore, ParameterName.Score, ParameterName.ScoreGroup, ParameterName.ContinueCount);
            PostBestScoreKey = new EventKey<int>(EventName.PostBestScore, ParameterName.Score);
            UnlockAchievementKey = new EventKey<string>(EventName.UnlockAchievement, ParameterName.AchievementId);
            // Same event name as UnlockAchievementKey, with the achievement group added before the
            // id.
            unlockGroupAchievementKey = new EventKey<string, string>(EventName.UnlockAchievement, ParameterName.AchievementGroup, ParameterName.AchievementId);
            PostRateScoreKey = new EventKey<int>(EventName.PostRateScore, ParameterName.Score);
            FailToShowRateDialogKey = new EventKey(EventName.FailToShowRateDialog);
            AdImpression5TimesKey = new EventKey(EventName.AdImpression5Times);
            Play10TimesKey = new EventKey(EventName.Play10Times);
            // The four names match the four type arguments in order: double value, then the
            // strings for currency code, ad network and ad type.
            PaidAdRevenue = new EventKey<double, string, string, string>(EventName.PaidAdRevenue, ParameterName.Value, ParameterName.CurrencyCode, ParameterName.AdNetwork, ParameterName.AdType);
            ShowBannerKey = new EventKey<string>(EventName.ShowBanner, ParameterName.AdNetwork);
            ClickBannerKey = new EventKey<string>(EventName.ClickBanner, ParameterName.AdNetwork);
            ClickInterstitialAdKey = new EventKey<string>(EventName.ClickInterstitialAd, ParameterName.AdNetwork);
            EndInterstitialAdKey = new EventKey<string>(EventName.EndInterstitialAd, ParameterName.AdNetwork);
            StartToLoadInterstitialAdKey = new EventKey(EventName.StartToLoadInterstitialAd);
            StartInterstitialAdKey = new EventKey<string>(EventName.StartInterstitialAd, ParameterName.AdNetwork);
            NotLoadedInterstitialAdKey = new EventKey<string>(EventName.NotLoadedInterstitialAd, ParameterName.AdNetwork);
            CountInterstitialAdKey = new EventKey<int>(EventName.CountInterstitialAd, ParameterName.InterstitialCount);
            FailToLoadInterstitialAdKey = new EventKey<string>(EventName.FailToLoadInterstitialAd, ParameterName.AdNetwork);
            FailToPlayInterstitialAdKey = new EventKey<string>(EventName.FailToPlayInterstitialAd, ParameterName.AdNetwork);
            StartToLoadRewardAdKey = new EventKey(EventName.StartToLoadRewardAd);
            StartRewardAdKey = new EventKey<string>(EventName.StartRewardAd, ParameterName.AdNetwork);
            NotLoadedRewardAdKey = new EventKey<string>(EventName.NotLoadedRewardAd, ParameterName.AdNetwork);
            ClickRewardAdKey = new EventKey<string>(EventName.ClickRewardAd, ParameterName.AdNetwork);
            // Unlike EndInterstitialAdKey, this end key adds a bool parameter named by AdWatchAll.
            EndRewardAdKey = new EventKey<string, bool>(EventName.EndRewardAd, ParameterName.AdNetwork, ParameterName.AdWatchAll);
            CountRewardAdKey = new EventKey<int>(EventName.CountRewardAd, ParameterName.RewardCount);
            FailToLoadRewardAdKey = new EventKey<string>(EventName.FailToLoadRewardAd, ParameterName.AdNetwork);
            FailToPlayRewardAdKey = new EventKey<string>(EventName.FailToPlayRewardAd, ParameterName.AdNetwork);
            // Two string parameters: the ad key, then the app identifier.
            StartCrossPromotionAdKey = new EventKey<string, string>(EventName.StartCrossPromotionAd, ParameterName.AdKey, ParameterName.AppIdentifierKey);
            ClickCrossPromotionAdKey = new EventKey<string, string>(EventName.ClickCrossPromotionAd, ParameterName.AdKey, ParameterName.AppIdentifierKey);
            IntervalFromLastInterstitialKey = new EventKey<double>(EventName.IntervalFromLastInterstitial, ParameterName.Interval);
            IntervalBetweenEndOfInterstitialKey = new EventKey<double>(EventName.IntervalBetweenEndOfInterstitial, ParameterName.Interval);
            // "value" is passed as a literal; ParameterName.Value holds the same text.
            GetSkinKey = new EventKey<string, int>(EventName.GetSkin, ParameterName.SkinId, "value");
            ChangeSkinKey = new EventKey<string>(EventName.ChangeSkin, ParameterName.SkinId);
            // An int parameter named "value", followed by a string "reason".
            ConversionValueEventKey = new EventKey<int, string>(EventName.ConversionValue, ParameterName.Value, ParameterName.Reason);
        }
    }
}
