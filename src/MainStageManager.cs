using SolroTix;

/// <summary>
/// The main stages' progress: the stage the player must clear next.
/// </summary>
public class MainStageManager : Singleton<MainStageManager>
{
    public int MustClearStageNum => GameDataManager.instance.saveData.StageLevel + 1;
}
