using System.Collections.Generic;
using SolroTix;

/// <summary>
/// The cleared challenges with their times, kept in the save data.
/// </summary>
public class HighScoreStarManager : Singleton<HighScoreStarManager>
{
    public List<SaveData.HighScoreStarData> Data
    {
        get => GameDataManager.instance.saveData.HighScoreStarDatas;
        set => GameDataManager.instance.saveData.HighScoreStarDatas = value;
    }
}
