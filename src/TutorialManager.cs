/// <summary>
/// Whether a tutorial is forced on the player; effects that would stop the game wait while it is.
/// </summary>
public static class TutorialManager
{
    public static bool forceTutorial;
}
