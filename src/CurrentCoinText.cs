using Dralavel;

/// <summary>
/// Coin display that relies entirely on the TextParts behaviour.
/// </summary>
public class CurrentCoinText : TextParts
{
	
}
