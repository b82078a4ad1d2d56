using SolroTix;
using UnityEngine.UI;

/// <summary>
/// Stage UI: the count of coins collected in this stage.
/// </summary>
public class StageUIController : SingletonMonobehaviour<StageUIController>
{
    public Text collectCoinTxt;
}
