using TalreLia.Analytics;

public static partial class GameScene
{
    /// <summary>The Adjust SDK's object, then the analytics settings loaded at the app's start, as its boot code does.</summary>
    private static void Analytics()
    {
        Obj("AdjustObject", null, typeof(AdjustObject));
        AnalyticsServices.Load();
    }
}
