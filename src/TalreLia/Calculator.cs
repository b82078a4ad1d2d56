/*
 * Reads play counts and elapsed times from the UserDataManager singleton and tests them against a
 * target. Every test goes through one shared comparison. Each path first produces an order number,
 * the target compared with the current value (negative, zero or positive). Compare(int,
 * CompareOperation) then maps that number to a bool. The time tests first convert the
 * UnityTimeSpan to a TimeSpan.
 */
using System;
using TalreLia.User;

namespace TalreLia
{
    /// <summary>
    /// The user's play counts and times since install, since the app opened and since the last ads,
    /// compared with a target as "target compare current": LessThanOrEqualTo holds once the current
    /// count or time has reached the target.
    /// </summary>
    public static class Calculator
    {
        public enum CompareOperation
        {
            LessThanOrEqualTo,
            LessThan,
            EqualTo,
            GreaterThan,
            GreaterThanOrEqualTo,
        }

        public static int PlayCountFromInstall() => UserDataManager.Instance.GetTotalGames();

        public static int PlayCountFromLastInterstitialAd() => UserDataManager.Instance.GetGamesFromLastInterstitial();

        public static int PlayCountFromOpen() => UserDataManager.Instance.GetCurrentGames();

        public static bool CompareCount(int current, int target, CompareOperation compare)
        {
            // Example: target 5 and current 7 give 5.CompareTo(7) < 0, so LessThanOrEqualTo and
            // LessThan are true and EqualTo is false. With current 5 the order is 0, so
            // LessThanOrEqualTo, EqualTo and GreaterThanOrEqualTo are true.
            return Compare(target.CompareTo(current), compare);
        }

        public static bool CompareElapsedFromInstall(UnityTimeSpan span, CompareOperation compare)
        {
            return Compare(span, UserDataManager.Instance.GetTimeSpanFromInstall(), compare);
        }

        public static bool CompareElapsedFromOpen(UnityTimeSpan span, CompareOperation compare)
        {
            return Compare(span, UserDataManager.Instance.GetTimeSpanFromOpen(), compare);
        }

        public static bool CompareFromLastInterstitialAd(UnityTimeSpan span, CompareOperation compare)
        {
            return Compare(span, UserDataManager.Instance.GetTimeSpanFromLastInterstitial(), compare);
        }

        public static bool CompareFromLastRewardAd(UnityTimeSpan span, CompareOperation compare)
        {
            return Compare(span, UserDataManager.Instance.GetTimeSpanFromLastReward(), compare);
        }

        private static bool Compare(UnityTimeSpan span, TimeSpan elapsed, CompareOperation compare)
        {
            // Example: a span of 30 s against 45 s elapsed gives a negative order, so
            // LessThanOrEqualTo holds because at least 30 s have passed. Against 10 s elapsed the
            // order is positive, so only GreaterThan and GreaterThanOrEqualTo hold.
            return Compare(((TimeSpan)span).CompareTo(elapsed), compare);
        }

        private static bool Compare(int order, CompareOperation compare)
        {
            switch (compare)
            {
                case CompareOperation.LessThanOrEqualTo:
                    return order <= 0;
                case CompareOperation.LessThan:
                    return order < 0;
                case CompareOperation.EqualTo:
                    return order == 0;
                case CompareOperation.GreaterThan:
                    return order > 0;
                // GreaterThanOrEqualTo lands here, and so does any value cast into the enum
                // outside the named members.
                default:
                    return order >= 0;
            }
        }
    }
}
