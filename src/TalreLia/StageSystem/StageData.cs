using System;

namespace TalreLia.StageSystem
{
    /// <summary>
    /// A stage's own data, kept with StageScoreManager.SaveStageData: whether its goal is met. A
    /// stage that keeps none exits on its success, which clears it.
    /// </summary>
    [Serializable]
    public class StageData
    {
        public bool isClear;

        public static bool IsExit(int stageId)
        {
            return StageScoreManager.Default.LoadStageData<StageData>(stageId) == null;
        }

        public bool CheckIsClear()
        {
            return isClear;
        }
    }
}
