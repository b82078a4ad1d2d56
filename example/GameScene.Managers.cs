public static partial class GameScene
{
    /// <summary>The ad and sound managers, started with the scene.</summary>
    private static void AdsAndSound()
    {
        Obj("AdManagers", null, typeof(GoldNinjaManager), typeof(MaxSDKManager));
        Obj("AudioManager", null, typeof(AudioManager));
    }
}
