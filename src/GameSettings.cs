/// <summary>
/// The game's saved properties; the coin amount is the save's coins.
/// </summary>
public class GameSettings
{
    public enum PropertyType
    {
        CoinAmount = 0,
    }

    public static readonly GameSettings current = new GameSettings();

    public int GetProperty(PropertyType type)
    {
        return GameDataManager.instance.GetCoin();
    }

    public void SaveProperty(PropertyType type, int value)
    {
        GameDataManager.instance.SetCoin(value);
        GameDataManager.instance.Save();
    }
}
