// Stands in for RopeMinikit.Rope, the rope component of an asset-store rope package (rope
// simulation and mesh; its MeshRenderer sits on the same object). Plain: no simulation.
using UnityEngine;

namespace RopeMinikit
{
    public class Rope : MonoBehaviour
    {
        // The package builds its rope segments here; the plain rope has none to build.
        public void Init()
        {
        }

        // Without simulated segments, the rope's centre is the rope object's own position.
        public Vector3 GetCenterPos()
        {
            return transform.position;
        }
    }
}
