/*
 * Lists the parameter-name strings that DefaultEventKeys pairs with EventKey type arguments, in
 * the order each key's constructor receives them. Most are constants. The last seven are get-only
 * properties that return a literal. AnyItemId holds a {0} slot that the item-key factories fill
 * with the item type.
 */
namespace TalreLia.Analytics
{
    public static partial class DefaultEventKeys
    {
        public static class ParameterName
        {
            public const string ScoreGroup = "score_group";
            public const string ContinueCount = "continue_count";
            public const string InterstitialCount = "interstitial_count";
            public const string RewardCount = "reward_count";
            public const string SuperplayCount = "superplay_count";
            /// <summary>
            /// Same text as the literal "value" that GetSkinKey and the item-key factories pass
            /// directly.
            /// </summary>
            public const string Value = "value";
            public const string Reason = "reason";
            public const string AdKey = "ad_key";
            public const string AdWatchAll = "ad_watch_all";
            public const string AppIdentifierKey = "app_identifier";
            public const string AdFileNameKey = "ad_file_name";
            public const string SkinId = "skin_id";
            /// <summary>
            /// string.Format fills {0} with the item type: "coin" gives "coin_id".
            /// </summary>
            public const string AnyItemId = "{0}_id";
            public const string AchievementGroup = "achievement_group";
            public const string Interval = "interval";
            public const string AdType = "ad_type";
            /// <summary>
            /// The single string parameter of most banner, interstitial and reward keys, and the
            /// third parameter of PaidAdRevenue.
            /// </summary>
            public const string AdNetwork = "ad_network";
            public const string FirstInstallVersion = "first_install_version";

            /// <summary>
            /// Names the bool parameter of CompleteTutorialKey.
            /// </summary>
            public static string Success
            {
                get
                {
                    return "success";
                }
            }

            /// <summary>
            /// First parameter of PostScoreKey, second of PostStageScoreKey, and the only parameter
            /// of the CreateExtKey and CreateExtBestKey keys.
            /// </summary>
            public static string Score
            {
                get
                {
                    return "score";
                }
            }

            public static string AchievementId
            {
                get
                {
                    return "achievement_id";
                }
            }

            public static string StageName
            {
                get
                {
                    return "stage_name";
                }
            }

            public static string FailureCountBeforeClear
            {
                get
                {
                    return "failure_count_before_clear";
                }
            }

            public static string Quantity
            {
                get
                {
                    return "quantity";
                }
            }

            /// <summary>
            /// Second parameter of PaidAdRevenue, after the double revenue value.
            /// </summary>
            public static string CurrencyCode
            {
                get
                {
                    return "currency_code";
                }
            }
        }
    }
}
