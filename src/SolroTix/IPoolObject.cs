/*
 * Contract for pooled objects, with a single Init method.
 */
using UnityEngine;

namespace SolroTix
{
    public interface IPoolObject
    {
        void Init();
    }
}
