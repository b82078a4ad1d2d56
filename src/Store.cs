/// <summary>
/// The state of the game's screens: the item screen sets ITEM while it is open.
/// </summary>
public static class Store
{
    public static GameState CurrentState { get; set; }
}
