using SolroTix;
using UnityEngine;

/// <summary>
/// Starts the ad network with the game and holds its ad manager.
/// </summary>
public class GoldNinjaManager : SingletonMonobehaviour<GoldNinjaManager>
{
    [SerializeField]
    private string interstitialUnitId = "interstitial";

    [SerializeField]
    private string rewardedUnitId = "rewarded";

    public MyAdManager AdManager { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        if (Instance != this)
            return;
        MaxSdk.InitializeSdk();
        AdManager = new MyAdManager(interstitialUnitId, rewardedUnitId);
    }
}
