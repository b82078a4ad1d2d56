using GoogleMobileAds.Api;
using UnityEngine;

namespace TalreLia.Ads {
  /// <summary>
  /// AdMob's interstitial and rewarded ads over the Google Mobile Ads SDK; each kind asks for its next
  /// ad as soon as the last one closes.
  /// </summary>
  [System.Serializable]
  internal class AdmobAdMediation : AdMediation {
    private const string NetworkName = "AdMob";

    private InterstitialAd interstitialAd;
    private RewardedAd rewardedAd;

    public override void InitSdk() {
      MobileAds.Initialize(status => { });
    }

    public override void LoadInterstitial() {
      InterstitialAd.Load(InterstitialId, new AdRequest(), (ad, error) => OnLoaded(interstitialAd = ad, error, AdType.Interstitial));
    }

    public override void ShowInterstitial() {
      if (!isInterstitialLoaded) {
        EmitInterstitialFailedToPlayEvent(InterstitialId, "no ad loaded");
        return;
      }
      isInterstitialLoaded = false;
      interstitialAd.Show();
    }

    public override void LoadRewardedAd() {
      RewardedAd.Load(RewardedVideoId, new AdRequest(), (ad, error) => OnLoaded(rewardedAd = ad, error, AdType.Rewarded));
    }

    public override void ShowRewardedAd() {
      if (!isRewardedAdLoaded) {
        EmitRewardedAdFailedToPlayEvent(RewardedVideoId, "no ad loaded");
        return;
      }
      isRewardedAdLoaded = false;
      rewardedAd.Show(reward => EmitRewardedAdReceivedRewardEvent(RewardedVideoId, new AdReward(reward.Type, (float)reward.Amount)));
    }

    /// <summary>
    /// Takes a loaded ad of either kind (or its error) to the kind's events: its opening, its closing, which asks for
    /// the next ad, and what it pays as revenue in the ad's currency.
    /// </summary>
    private void OnLoaded(FullScreenAd ad, LoadAdError error, AdType type) {
      var interstitial = type == AdType.Interstitial;
      var unitId = interstitial ? InterstitialId : RewardedVideoId;
      if (error != null) {
        if (interstitial) EmitInterstitialFailedEvent(unitId, error.GetMessage());
        else EmitRewardedAdFailedEvent(unitId, error.GetMessage());
        return;
      }
      ad.OnAdFullScreenContentOpened += () => {
        if (interstitial) { IsInterstitialShown = true; EmitInterstitialShownEvent(unitId); }
        else { IsRewardedAdShown = true; EmitRewardedAdShownEvent(unitId); }
      };
      ad.OnAdFullScreenContentClosed += () => {
        if (interstitial) { IsInterstitialShown = false; EmitInterstitialHiddenEvent(unitId); LoadInterstitial(); }
        else { IsRewardedAdShown = false; EmitRewardedAdHiddenEvent(unitId); LoadRewardedAd(); }
      };
      ad.OnAdPaid += value => {
        var revenue = new AdRevenue(value.Value / 1e6, value.CurrencyCode, NetworkName, type, unitId, null, value.Precision.ToString());
        revenue.SetAdFormat(type.ToString());
        if (interstitial) EmitInterstitialRevenuePaid(unitId, revenue);
        else EmitRewardedAdRevenuePaid(unitId, revenue);
      };
      if (interstitial) { isInterstitialLoaded = true; EmitInterstitialLoadedEvent(unitId); }
      else { isRewardedAdLoaded = true; EmitRewardedAdLoadedEvent(unitId); }
    }
    
    /// <summary>
    /// MemberwiseClone makes a shallow copy, so reference fields stay shared with the original.
    /// </summary>
    public AdmobAdMediation Clone() {
      return (AdmobAdMediation)MemberwiseClone();
    }
  }
}
