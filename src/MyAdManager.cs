using System;
using TalreLia.User;

/// <summary>
/// The game's interstitial and rewarded ads over the ad network (AppLovin MAX). Each unit asks for
/// its next ad as soon as the last one closes; a shown interstitial and a given reward are counted in
/// the user's data.
/// </summary>
public class MyAdManager
{
    public class AdUnit
    {
        private readonly string unitId;

        private readonly bool rewarded;

        public AdUnit(string unitId, bool rewarded)
        {
            this.unitId = unitId;
            this.rewarded = rewarded;
            Load();
        }

        public bool isLoaded => rewarded ? MaxSdk.IsRewardedAdReady(unitId) : MaxSdk.IsInterstitialReady(unitId);

        private void Load()
        {
            if (rewarded)
                MaxSdk.LoadRewardedAd(unitId);
            else
                MaxSdk.LoadInterstitial(unitId);
        }

        /// <summary>Shows a loaded ad: onReward after a rewarded ad's reward (an interstitial's close), onClosed when it closes.</summary>
        public void Show(Action onReward, Action onClosed)
        {
            bool rewardGiven = false;
            Action<string> reward = id => rewardGiven |= id == unitId;
            Action<string> hidden = null;
            hidden = id =>
            {
                if (id != unitId)
                    return;
                MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent -= reward;
                MaxSdkCallbacks.Rewarded.OnAdHiddenEvent -= hidden;
                MaxSdkCallbacks.Interstitial.OnAdHiddenEvent -= hidden;
                Load();
                if (rewarded && rewardGiven)
                    UserDataManager.Instance.IncrementRewardCount();
                else if (!rewarded)
                    UserDataManager.Instance.IncrementInterstitialCount();
                if (rewardGiven || !rewarded)
                    onReward?.Invoke();
                onClosed?.Invoke();
            };
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += reward;
            if (rewarded)
            {
                MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += hidden;
                MaxSdk.ShowRewardedAd(unitId);
            }
            else
            {
                MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += hidden;
                MaxSdk.ShowInterstitial(unitId);
            }
        }
    }

    public AdUnit InterstitialAd { get; }

    public AdUnit RewardedAd { get; }

    public MyAdManager(string interstitialUnitId, string rewardedUnitId)
    {
        InterstitialAd = new AdUnit(interstitialUnitId, false);
        RewardedAd = new AdUnit(rewardedUnitId, true);
    }

    /// <summary>
    /// Shows the rewarded ad, or the interstitial when only that one has loaded; either earns
    /// onReward. With no ad loaded, onFail runs instead.
    /// </summary>
    public void ShowRewardedAdOrInterstitial(Action onReward, Action onFail, Action onClosed)
    {
        AdUnit unit = RewardedAd.isLoaded ? RewardedAd : InterstitialAd.isLoaded ? InterstitialAd : null;
        if (unit == null)
        {
            onFail?.Invoke();
            return;
        }
        unit.Show(onReward, onClosed);
    }
}
