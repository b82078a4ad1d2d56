namespace TalreLia.Conditions
{
    public static class DefaultConditionFactory
    {
        /// <summary>
        /// Every rule uses the default LessThanOrEqualTo (target &lt;= current), so they act as lower
        /// bounds: at least 20 plays from install, 2 plays since the last interstitial, 100 s from
        /// install, 60 s since the last interstitial and 10 s since the last reward.
        /// </summary>
        public static Condition CreateDefaultConditionToShowInterstitalAds()
        {
            return ConditionFactory.All(
                ConditionFactory.PlayCountFromInstall(20),
                ConditionFactory.PlayCountFromLastInterstitialAd(2),
                ConditionFactory.IntervalFromInstall(100),
                ConditionFactory.IntervalFromLastInterstitialAd(60),
                ConditionFactory.IntervalFromLastRewardAdSuccess(10)
                );
        }
    }
}
