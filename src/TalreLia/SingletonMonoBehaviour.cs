using UnityEngine;

namespace TalreLia
{
    /// <summary>
    /// The framework's singleton over SolroTix's: the instance that Instance finds runs AwakeValidly;
    /// any other copy destroys its object.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : SolroTix.SingletonMonobehaviour<T> where T : MonoBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            if (Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            AwakeValidly();
        }

        protected virtual void AwakeValidly()
        {
        }
    }
}
