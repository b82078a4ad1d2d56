/// <summary>
/// The player's progress, kept by GameDataManager in PlayerPrefs as JSON.
/// </summary>
[System.Serializable]
public class SaveData
{
    // Number of cleared levels; the level being played is StageLevel + 1.
    public int StageLevel;

    public int Coin;

    // Points of the clear point gauge.
    public int StageClearPoint;

    public SkinInfo CurrentSkinInfo = new SkinInfo();

    // Times a challenge was retried from its first stage; once retried, a failed run may continue.
    public int ChallengeMegamixRetryChallengeCount;

    public int StarCount;

    public System.Collections.Generic.List<HighScoreStarData> HighScoreStarDatas;

    /// <summary>
    /// A cleared challenge and its time, kept by HighScoreStarManager.
    /// </summary>
    [System.Serializable]
    public class HighScoreStarData
    {
        public int ID;
        public float Time;
    }

    public int GetStageLevel()
    {
        return StageLevel;
    }

    // Item5 of the skin info is the id of the current phone skin.
    public PhoneSkin CurrentSkin => GameDataManager.instance.skinDataSet.GetSkin(CurrentSkinInfo.Item5);
}
