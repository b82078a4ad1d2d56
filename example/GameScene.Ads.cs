using UnityEngine;

public static partial class GameScene
{
    /// <summary>The ad managers, started with the scene.</summary>
    private static void Ads() => Obj("AdManagers", null, typeof(GoldNinjaManager), typeof(MaxSDKManager));
}
