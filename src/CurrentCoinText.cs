using Dralavel;

/// <summary>
/// Shows the saved coin total, written again whenever it changes.
/// </summary>
public class CurrentCoinText : TextParts
{
	private int shownCoin = -1;

	private void Update()
	{
		int coin = GameDataManager.instance.GetCoin();
		if (coin != shownCoin)
		{
			shownCoin = coin;
			UpdateText(coin.ToString());
		}
	}
}
