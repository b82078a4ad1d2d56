using System;

namespace TalreLia.StageSystem
{
    /// <summary>
    /// Serialized as a whole per stage key, so renaming fields breaks existing saved data.
    /// </summary>
    [Serializable]
    public class ScoreSet
    {
        /// <summary>
        /// プレイ回数
        /// </summary>
        public int playCount;
        /// <summary>
        /// クリアした回数
        /// </summary>
        public int clearCount;
        /// <summary>
        /// 直近のスコア
        /// </summary>
        public long lastScore;
        /// <summary>
        /// 直近のコンティニュー回数
        /// </summary>
        public int lastContinueCount;
        /// <summary>
        /// 総プレイスコア
        /// </summary>
        public long totalScore;
        /// <summary>
        /// 総コンティニュー回数
        /// </summary>
        public int totalContinueCount;
        /// <summary>
        /// 自己最高記録
        /// </summary>
        public long bestScore;
        /// <summary>
        /// Stage開始が呼ばれたか。Successがなぜか呼ばれなかったを確認する
        /// </summary>
        public bool isStartStageCalled;

        /// <summary>
        /// 平均プレイスコア
        /// </summary>
        public double AverageScore => playCount == 0 ? 0 : (double)totalScore / playCount;
    }
}
