using UnityEngine;

namespace SolroTix
{
    /// <summary>
    /// IsInitialized lets callers skip a second Init; the interface itself does not enforce it.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Init();
        /// <summary>
        /// 初期化済みか
        /// </summary>
        bool IsInitialized { get; }
    }
}
