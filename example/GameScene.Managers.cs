using StandIn;

public static partial class GameScene
{
    /// <summary>The ad and sound managers, started with the scene; the ads stay through scene loads.</summary>
    private static void AdsAndSound()
    {
        var ads = Obj("AdManagers", null, typeof(GoldNinjaManager), typeof(MaxSDKManager));
        Host.SetField(ads.GetComponent<GoldNinjaManager>(), "dontDestroyOnLoad", true);
        Obj("AudioManager", null, typeof(AudioManager));
    }
}
