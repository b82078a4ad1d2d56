using SolroTix;

/// <summary>
/// Adds coins to the saved coins of GameDataManager, and keeps the rate a picked-up coin counts at
/// (3 in bonus time).
/// </summary>
public class CoinManager : SingletonMonobehaviour<CoinManager>
{
    [System.NonSerialized]
    public int IncreaseRate = 1;

    public void AddCoin(int num)
    {
        GameDataManager.instance.SetCoin(GameDataManager.instance.GetCoin() + num);
        GameDataManager.instance.Save();
    }
}
