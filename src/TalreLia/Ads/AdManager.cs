using System;
using TalreLia.Analytics;
using TalreLia.Conditions;
using TalreLia.User;
using UnityEngine;

namespace TalreLia.Ads
{
    /// <summary>
    /// The framework's ads: the mediation made from these settings loads and shows them; what they pay
    /// goes to analytics, a shown interstitial and a given reward are counted in the user's data, and
    /// each interstitial is reported as an impression.
    /// </summary>
    public class AdManager : SettingsObject<AdManager>, IInitializable
    {
        public class AdImpressionEventArgs : EventArgs
        {
            public AdImpressionEventArgs(AdType adType, int count)
            {
                AdType = adType;
                Count = count;
            }

            public AdType AdType { get; }

            /// <summary>
            /// The user's impressions of this kind so far, this one included.
            /// </summary>
            public int Count { get; }
        }

        [SerializeField]
        private AdmobAdMediation admob;

        [NonSerialized]
        private Condition conditionToShowInterstitial;

        public AdMediation Mediation { get; private set; }

        public event EventHandler<AdImpressionEventArgs> OnAdImpression;

        public void Init()
        {
            var mediation = admob.Clone();
            Mediation = mediation;
            conditionToShowInterstitial = DefaultConditionFactory.CreateDefaultConditionToShowInterstitalAds();
            mediation.OnInterstitialRevenuePaid += OnRevenuePaid;
            mediation.OnRewardedAdRevenuePaid += OnRevenuePaid;
            mediation.OnInterstitialShown += unitId =>
                OnAdImpression?.Invoke(this, new AdImpressionEventArgs(AdType.Interstitial, UserDataManager.Instance.IncrementInterstitialCount()));
            mediation.OnRewardedAdReceivedReward += (unitId, reward) => UserDataManager.Instance.IncrementRewardCount();
            mediation.InitSdk();
            mediation.LoadInterstitial();
            mediation.LoadRewardedAd();
        }

        private static void OnRevenuePaid(string unitId, AdRevenue revenue)
        {
            AnalyticsServices.Instance.SendAdRevenueEvent(revenue);
        }

        /// <summary>
        /// Shows the interstitial when one has loaded and the default rule holds; returns whether it
        /// was shown.
        /// </summary>
        public bool ShowInterstitialIfSatisfied()
        {
            if (!Mediation.IsInterstitialLoaded || !conditionToShowInterstitial.IsSatisfied())
            {
                return false;
            }

            Mediation.ShowInterstitial();
            return true;
        }
    }
}
