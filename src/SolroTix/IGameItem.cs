using UnityEngine;

namespace SolroTix
{
    /// <summary>
    /// ゲーム内報酬
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Underlying values are VirtualCoin 0 and Skin 1; the lowercase string ids in
        /// InGameItemTypes are separate and must be matched by text.
        /// </summary>
        VirtualCoin, //ゲーム内通貨
        Skin, //着せ替え装飾
    }


    /// <summary>
    /// ゲーム内報酬フィールドと報酬種別を持つインターフェース
    /// </summary>
    public interface IGameItem
    {
        /// <summary>
        /// 報酬種別
        /// </summary>
        ItemType Type { get; }

        /// <summary>
        /// 報酬ごとのＩＤ
        /// </summary>
        string ID { get; }
        /// <summary>
        /// 個数
        /// </summary>
        int Count { get; }
        /// <summary>
        /// アイテム入手したとき
        /// </summary>
        /// <param name="count">入手個数</param>
        void Earn(int count);

        /// <summary>
        /// アイテムを支払うとき
        /// </summary>
        /// <param name="count">支払い個数</param>
        /// <returns>支払い可能か</returns>
        bool Spend(int count);

    }
}
