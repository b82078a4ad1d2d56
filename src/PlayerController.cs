using SolroTix;

/// <summary>
/// The player's object; its colour is the colour of the saved skin.
/// </summary>
public class PlayerController : SingletonMonobehaviour<PlayerController>
{
    public PhoneColor CurrentColor => GameDataManager.instance.saveData.CurrentSkinInfo.Item1;

    public Life Life = new Life();
}
