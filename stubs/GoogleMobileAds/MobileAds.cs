// Stand-in for the Google Mobile Ads (AdMob) Unity SDK: an ad asked for loads a second of frames later; shown, it
// is printed, opens, pays its estimated value, gives a rewarded ad's reward and closes. No network. Not Google's code.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(Action<InitializationStatus> initCompleteAction)
        {
            Console.WriteLine("[ads] AdMob initialized");
            initCompleteAction(new InitializationStatus());
        }
    }

    public class InitializationStatus
    {
    }

    public class AdRequest
    {
    }

    public class LoadAdError
    {
        public string GetMessage() => "no fill";
    }

    public class AdValue
    {
        public enum PrecisionType { Estimated }

        public long Value { get; internal set; }

        public string CurrencyCode { get; internal set; }

        public PrecisionType Precision { get; internal set; }
    }

    public class Reward
    {
        public string Type { get; internal set; }

        public double Amount { get; internal set; }
    }

    /// <summary>What interstitial and rewarded ads share: loading, showing once, and their events.</summary>
    public abstract class FullScreenAd
    {
        /// <summary>What the stand-in's network pays for an impression, in millionths of a US dollar.</summary>
        public const long ImpressionValueMicros = 1500;

        private readonly string adUnitId;

        private bool shown;

        protected FullScreenAd(string adUnitId) => this.adUnitId = adUnitId;

        public event Action<AdValue> OnAdPaid;

        public event Action OnAdFullScreenContentOpened;

        public event Action OnAdFullScreenContentClosed;

        protected static void Load<T>(T ad, Action<T, LoadAdError> adLoadCallback) where T : FullScreenAd
        {
            var due = Time.frameCount + MaxSdk.LoadFrames;
            StandIn.Engine.RunWhen(() => Time.frameCount >= due, () => adLoadCallback(ad, null));
        }

        protected void Show(string kind, Action whileOpen)
        {
            if (shown)
                return;
            shown = true;
            Console.WriteLine($"[ads] AdMob {kind} ad shown: {adUnitId}");
            OnAdFullScreenContentOpened?.Invoke();
            OnAdPaid?.Invoke(new AdValue { Value = ImpressionValueMicros, CurrencyCode = "USD", Precision = AdValue.PrecisionType.Estimated });
            whileOpen?.Invoke();
            OnAdFullScreenContentClosed?.Invoke();
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        private InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback) =>
            Load(new InterstitialAd(adUnitId), adLoadCallback);

        public void Show() => Show("interstitial", null);
    }

    public class RewardedAd : FullScreenAd
    {
        private RewardedAd(string adUnitId) : base(adUnitId)
        {
        }

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback) =>
            Load(new RewardedAd(adUnitId), adLoadCallback);

        public void Show(Action<Reward> userRewardEarnedCallback) =>
            Show("rewarded", () => userRewardEarnedCallback(new Reward { Type = "Reward", Amount = 1 }));
    }
}
