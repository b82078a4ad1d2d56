/// <summary>
/// The game's state as stage objects read it: in play while a stage is played.
/// </summary>
public class GameManager
{
    public static GameManager Instance { get; } = new GameManager();

    public bool IsPlay => GamePlayManager.Instance.State == GameState.InGame;
}
