using StandIn;

public static partial class GameScene
{
    /// <summary>The ad and sound managers, started with the scene; both stay through scene loads.</summary>
    private static void AdsAndSound()
    {
        var ads = Obj("AdManagers", null, typeof(GoldNinjaManager), typeof(MaxSDKManager));
        Host.SetField(ads.GetComponent<GoldNinjaManager>(), "dontDestroyOnLoad", true);
        Host.SetField(Obj("AudioManager", null, typeof(AudioManager)).GetComponent<AudioManager>(), "dontDestroyOnLoad", true);
    }
}
