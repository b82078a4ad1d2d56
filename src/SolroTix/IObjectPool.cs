/*
 * Pool contract: expose the original, hand out instances, take them back.
 */
using UnityEngine;

namespace SolroTix
{
    public interface IObjectPool<T>
    {
        T GetOriginal { get; }

        T GetInstance();

        void ReturnInstance(T instance);
    }
}
