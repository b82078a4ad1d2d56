/*
 * Contract for building a rope mesh from radius, length and bone count.
 */
namespace WelnoLio.RopeGenerator.MeshGenerator
{
    public interface IRopeMeshGenerator
    {
        Result Create(float radius, float length, int boneCount, bool restrictFirstBone);
    }
}
