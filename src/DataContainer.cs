/// <summary>
/// Names the game's objects are told apart by.
/// </summary>
public static class DataContainer
{
    public static readonly string Tag_Player = TagName.Player;
}
