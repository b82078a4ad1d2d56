using System;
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
      InterstitialAd.Load(InterstitialId, new AdRequest(), (ad, error) => {
        if (error != null) {
          EmitInterstitialFailedEvent(InterstitialId, error.GetMessage());
          return;
        }
        interstitialAd = ad;
        Listen(ad, AdType.Interstitial, InterstitialId, shown => {
          IsInterstitialShown = shown;
          if (shown) {
            EmitInterstitialShownEvent(InterstitialId);
          } else {
            EmitInterstitialHiddenEvent(InterstitialId);
            LoadInterstitial();
          }
        }, EmitInterstitialRevenuePaid);
        isInterstitialLoaded = true;
        EmitInterstitialLoadedEvent(InterstitialId);
      });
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
      RewardedAd.Load(RewardedVideoId, new AdRequest(), (ad, error) => {
        if (error != null) {
          EmitRewardedAdFailedEvent(RewardedVideoId, error.GetMessage());
          return;
        }
        rewardedAd = ad;
        Listen(ad, AdType.Rewarded, RewardedVideoId, shown => {
          IsRewardedAdShown = shown;
          if (shown) {
            EmitRewardedAdShownEvent(RewardedVideoId);
          } else {
            EmitRewardedAdHiddenEvent(RewardedVideoId);
            LoadRewardedAd();
          }
        }, EmitRewardedAdRevenuePaid);
        isRewardedAdLoaded = true;
        EmitRewardedAdLoadedEvent(RewardedVideoId);
      });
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
    /// Hands an ad's opening and closing on, and what it pays as revenue in the ad's currency.
    /// </summary>
    private static void Listen(FullScreenAd ad, AdType type, string unitId, Action<bool> onShown, Action<string, AdRevenue> onPaid) {
      ad.OnAdFullScreenContentOpened += () => onShown(true);
      ad.OnAdFullScreenContentClosed += () => onShown(false);
      ad.OnAdPaid += value => {
        var revenue = new AdRevenue(value.Value / 1e6, value.CurrencyCode, NetworkName, type, unitId, null, value.Precision.ToString());
        revenue.SetAdFormat(type.ToString());
        onPaid(unitId, revenue);
      };
    }
    
    /// <summary>
    /// MemberwiseClone makes a shallow copy, so reference fields stay shared with the original.
    /// </summary>
    public AdmobAdMediation Clone() {
      return (AdmobAdMediation)MemberwiseClone();
    }
  }
}
