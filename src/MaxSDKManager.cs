using System;
using SolroTix;

/// <summary>
/// Shows the game's ads by kind: a rewarded ad with its success or failure, or an interstitial.
/// </summary>
public class MaxSDKManager : SingletonMonobehaviour<MaxSDKManager>
{
    private static MyAdManager AdManager => GoldNinjaManager.Instance.AdManager;

    /// <summary>Shows a rewarded ad: onSuccess after its reward; onFail when none has loaded.</summary>
    public void ShowAd(Action onSuccess, Action onFail)
    {
        if (AdManager.RewardedAd.isLoaded)
            AdManager.RewardedAd.Show(onSuccess, null);
        else
            onFail?.Invoke();
    }

    public void ShowInterstitial()
    {
        if (AdManager.InterstitialAd.isLoaded)
            AdManager.InterstitialAd.Show(null, null);
    }
}
