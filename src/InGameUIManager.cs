using SolroTix;
using UnityEngine.UI;

/// <summary>
/// The in-game texts that stay over the stages: the challenge timer's text.
/// </summary>
public class InGameUIManager : SingletonMonobehaviour<InGameUIManager>
{
    public Text ChallengeTimerText;
}
