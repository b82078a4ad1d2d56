/// <summary>
/// What the roulette window's get button offers: five times the coins, or the skin.
/// </summary>
public enum RuletButtonType
{
    CoinX5 = 0,
    Skin = 1,
}
