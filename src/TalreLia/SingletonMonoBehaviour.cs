using UnityEngine;

namespace TalreLia
{
    /// <summary>
    /// The framework's singleton over SolroTix's, whose Awake destroys a kept instance's later copy: the
    /// instance that Instance finds runs AwakeValidly.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : SolroTix.SingletonMonobehaviour<T> where T : MonoBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            if (Instance == this)
                AwakeValidly();
        }

        protected virtual void AwakeValidly()
        {
        }
    }
}
