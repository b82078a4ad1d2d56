/*
 * Pairs a generated mesh with its materials; the rope builder puts both on a skinned renderer.
 */
using UnityEngine;

namespace WelnoLio.RopeGenerator.MeshGenerator
{
    public struct Result
    {
        public Mesh mesh;
        public Material[] materials;

        public Result(Mesh mesh, Material[] materials)
        {
            this.mesh = mesh;
            this.materials = materials;
        }
    }
}
