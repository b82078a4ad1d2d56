using UnityEngine;

namespace SolroTix
{
    /// <summary>
    /// 調整項目が持つインターフェース
    /// </summary>
    public interface IAdjustmentValue
    {
        /// <summary>
        /// 調整項目の名前
        /// </summary>
        AdjustmentValueName Name { get; }

        /// <summary>
        /// 調整項目に現在のレベルを持たせる
        /// </summary>
        void Init();

        /// <summary>
        /// レベルを上げる
        /// </summary>
        void LevelUp();
    }
}
