/*
 * Holds the event-name strings that DefaultEventKeys passes to EventKey constructors. They live in
 * a nested static class of that partial class. Most names are compile-time constants. The
 * tutorial, score and achievement names are get-only static properties that return a literal on
 * each read, so C# cannot use them where it needs a constant, such as a case label or an attribute
 * argument. Two entries are composite format strings with a {0} slot, which the item-key factory
 * methods fill in.
 */
namespace TalreLia.Analytics
{
    public static partial class DefaultEventKeys
    {
        /// <summary>
        /// Code outside the class reaches these as DefaultEventKeys.EventName.X.
        /// DefaultEventKeys.cs reads them as EventName.X because it is the same partial class.
        /// </summary>
        public static class EventName
        {
            /// <summary>
            /// CreateExtBestKey also uses this as a prefix: it appends an underscore and a
            /// caller-given suffix.
            /// </summary>
            public const string PostBestScore = "post_best_score";
            public const string PostRateScore = "post_rate_score";
            public const string FailToShowRateDialog = "fail_to_show_rate_dialog";
            /// <summary>
            /// Read only by the lazy StartStageKey and EndStageKey getters, not by the static
            /// constructor.
            /// </summary>
            public const string StartStage = "stage_start";
            public const string EndStage = "stage_end";
            public const string StartStageFirst = "stage_first_start";
            public const string ClearStageFirst = "stage_first_end";
            public const string StartPlaythrough = "playthrough_start";
            public const string AdImpression5Times = "ad_impression_5_times";
            public const string Play10Times = "play_10_times";
            public const string PaidAdRevenue = "ad_revenue_paid";
            public const string StartToLoadInterstitialAd = "ad_interstitial_starttoload";
            public const string FailToLoadInterstitialAd = "ad_interstitial_failtoload";
            public const string StartInterstitialAd = "ad_interstitial_start";
            public const string FailToPlayInterstitialAd = "ad_interstitial_failtoplay";
            public const string NotLoadedInterstitialAd = "ad_interstitial_notloaded";
            public const string ClickInterstitialAd = "ad_interstitial_click";
            public const string EndInterstitialAd = "ad_interstitial_end";
            public const string StartToLoadRewardAd = "ad_reward_starttoload";
            public const string FailToLoadRewardAd = "ad_reward_failtoload";
            public const string CountInterstitialAd = "ad_interstitial_count";
            public const string StartRewardAd = "ad_reward_start";
            public const string FailToPlayRewardAd = "ad_reward_failtoplay";
            public const string NotLoadedRewardAd = "ad_reward_notloaded";
            public const string ClickRewardAd = "ad_reward_click";
            public const string EndRewardAd = "ad_reward_end";
            public const string CountRewardAd = "ad_reward_count";
            public const string ShowBanner = "ad_banner_show";
            public const string ClickBanner = "ad_banner_click";
            public const string StartCrossPromotionAd = "ad_crosspromotion_start";
            public const string ClickCrossPromotionAd = "ad_crosspromotion_click";
            /// <summary>
            /// Both interval events carry one double parameter named by ParameterName.Interval.
            /// </summary>
            public const string IntervalFromLastInterstitial = "interval_from_last_interstitial";
            public const string IntervalBetweenEndOfInterstitial = "interval_between_end_of_interstitial";
            public const string GetSkin = "skin_get";
            public const string ChangeSkin = "skin_change";
            /// <summary>
            /// This is a format string, not a finished name. string.Format replaces {0} with the
            /// item type, so "coin" gives "coin_get". It has to go through string.Format, because
            /// as it stands it contains literal braces.
            /// </summary>
            public const string GetAnyItem = "{0}_get";
            /// <summary>
            /// Filled the same way: "coin" gives "coin_consume".
            /// </summary>
            public const string ConsumeAnyItem = "{0}_consume";
            public const string ConversionValue = "conversion_value";

            /// <summary>
            /// A property rather than a const. BeginTutorialKey is built from its own copy of this
            /// literal, so changing the text here does not change that key.
            /// </summary>
            public static string BeginTutorial
            {
                get
                {
                    return "begin_tutorial";
                }
            }

            /// <summary>
            /// CompleteTutorialKey also repeats this text as a literal, so the two must be edited
            /// together.
            /// </summary>
            public static string CompleteTutorial
            {
                get
                {
                    return "complete_tutorial";
                }
            }

            /// <summary>
            /// PostScoreKey and PostStageScoreKey both log under this name, and CreateExtKey uses
            /// it as a prefix.
            /// </summary>
            public static string PostScore
            {
                get
                {
                    return "post_score";
                }
            }

            /// <summary>
            /// UnlockAchievementKey and UnlockGroupAchievementKey share this name and differ only
            /// in their parameters.
            /// </summary>
            public static string UnlockAchievement
            {
                get
                {
                    return "unlock_achievement";
                }
            }
        }
    }
}
