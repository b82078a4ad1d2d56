/// <summary>
/// Buying with the saved coins.
/// </summary>
public static class Purchase
{
    public static int NumOfCoins => GameSettings.current.GetProperty(GameSettings.PropertyType.CoinAmount);

    public static void MinusCoins(int coins)
    {
        GameSettings.current.SaveProperty(GameSettings.PropertyType.CoinAmount, NumOfCoins - coins);
    }
}
