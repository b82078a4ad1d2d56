/*
 * Contract for an asset that exposes its name and path as strings.
 */
using UnityEngine;

namespace SolroTix
{
    public interface IMyAsset
    {
        string Name { get; }
        string Path { get; }
    }
}
