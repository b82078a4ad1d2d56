using SolroTix;

/// <summary>
/// The game's state as stage objects read it: in play while a stage is played.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public bool IsPlay => GamePlayManager.Instance.State == GameState.InGame;
}
