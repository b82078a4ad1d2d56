/*
 * Builds a physics rope. Setters store the settings, and Length and ColliderRadius reject zero or
 * negative values. MakeOne then turns the settings into a chain of bone objects under the given
 * parent and skins the injected generator's mesh onto them. Settings should be set before MakeOne,
 * because the fields otherwise keep their default zero or false values.
 */
using System;
using WelnoLio.RopeGenerator.MeshGenerator;
using UnityEngine;

namespace WelnoLio.RopeGenerator
{
    public class RopeGenerator
    {
        /// <summary>
        /// Supplies the mesh and materials at the end of MakeOne, receiving the radius, length,
        /// bone count and first-bone flag.
        /// </summary>
        private readonly IRopeMeshGenerator _meshGenerator;
        /// <summary>
        /// Root that the first bone hangs under; it also receives the SkinnedMeshRenderer.
        /// </summary>
        private GameObject _parrent;

        private float _colliderRadius;
        private float _length;
        private float _massOfBone;
        private int _boneCount;
        /// <summary>
        /// Used as the swing limit in degrees on both joint Y and Z axes.
        /// </summary>
        private int _jointAngleLimit;
        /// <summary>
        /// Used as the twist limit about the rope's length axis, from minus this value to plus it.
        /// </summary>
        private int _rotateAngleLimit;
        private bool _restrictFirstBone;
        /// <summary>
        /// Spring of the second bone's joint; later bones interpolate linearly up to
        /// AngularDriveSpringStop at the last bone.
        /// </summary>
        private float _angularDriveSpringStart;
        private float _angularDriveSpringStop;

        public int JointAngleLimit
        {
            get { return _jointAngleLimit; }
            set
            {
                _jointAngleLimit = value;
            }
        }
        public int RotateAngleLimit
        {
            get { return _rotateAngleLimit; }
            set
            {
                _rotateAngleLimit = value;
            }
        }
        public float AngularDriveSpringStart
        {
            get
            {
                return _angularDriveSpringStart;
            }
            set
            {
                _angularDriveSpringStart = value;
            }
        }
        public float AngularDriveSpringStop
        {
            get
            {
                return _angularDriveSpringStop;
            }
            set
            {
                _angularDriveSpringStop = value;
            }
        }
        /// <summary>
        /// Not validated: zero gives an empty bone array, and one gives a single bone with no
        /// joint.
        /// </summary>
        public int BoneCount
        {
            get { return _boneCount; }
            set
            {
                _boneCount = value;
            }
        }

        /// <summary>
        /// Each bone's Rigidbody gets this mass, so the rope weighs MassOfBone times BoneCount.
        /// </summary>
        public float MassOfBone
        {
            get
            {
                return _massOfBone;
            }
            set
            {
                _massOfBone = value;
            }
        }
        public float Length
        {
            get
            {
                return _length;
            }
            set
            {
                // MakeOne derives each bone's spacing and collider height from Length divided by
                // BoneCount.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("Length must be greater than zero");
                _length = value;
            }
        }
        public float ColliderRadius
        {
            get
            {
                return _colliderRadius;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ColliderRadius must be greater than zero");
                _colliderRadius = value;
            }
        }
        /// <summary>
        /// When true, bone zero's Rigidbody is kinematic, pinning the rope's start; the flag also
        /// goes to the mesh generator.
        /// </summary>
        public bool RestrictFirstBone
        {
            get
            {
                return _restrictFirstBone;
            }
            set
            {
                _restrictFirstBone = value;
            }
        }

        public RopeGenerator(IRopeMeshGenerator meshGenerator, GameObject parrent)
        {
            _meshGenerator = meshGenerator;
            _parrent = parrent;
        }

        /// <summary>
        /// Builds a rope under the parent: BoneCount bones in a chain along +Z, each a body with a
        /// capsule collider and, after the first, a joint to the bone before it that bends up to
        /// JointAngleLimit, twists up to RotateAngleLimit and springs back with a strength going from
        /// AngularDriveSpringStart to AngularDriveSpringStop along the rope. A restricted first bone
        /// does not move. The mesh generator's mesh is skinned on the bones.
        /// </summary>
        public GameObject[] MakeOne()
        {
            // Filled in index order so bone i can parent to and connect with bone i minus one.
            var bones = new GameObject[_boneCount];
            // Example: Length 2 and BoneCount 4 give 0.5 per bone, used for spacing and collider
            // height.
            float boneLength = _length / _boneCount;
            for (int i = 0; i < _boneCount; i++)
            {
                var bone = new GameObject("Bone" + i);
                // Each later bone is a child of the previous one, so offsets nest; false keeps the
                // given local values.
                bone.transform.SetParent(i == 0 ? _parrent.transform : bones[i - 1].transform, false);
                // The first bone sits at the parent's origin and each next bone is 0.5 further
                // along local Z in the example.
                bone.transform.localPosition = i == 0 ? Vector3.zero : new Vector3(0f, 0f, boneLength);
                var body = bone.AddComponent<Rigidbody>();
                body.mass = _massOfBone;
                body.isKinematic = i == 0 && _restrictFirstBone;
                var collider = bone.AddComponent<CapsuleCollider>();
                collider.radius = _colliderRadius;
                collider.height = boneLength;
                // Direction 2 is the Z axis, aligning each capsule with the chain.
                collider.direction = 2;
                bones[i] = bone;
                // The first bone has no predecessor, so it gets no joint.
                if (i == 0)
                    continue;

                var joint = bone.AddComponent<ConfigurableJoint>();
                joint.connectedBody = bones[i - 1].GetComponent<Rigidbody>();
                joint.axis = Vector3.forward;
                // Linear motion is locked so bones keep their offset from the connected bone,
                // leaving only limited rotation.
                joint.xMotion = joint.yMotion = joint.zMotion = ConfigurableJointMotion.Locked;
                joint.angularXMotion = joint.angularYMotion = joint.angularZMotion = ConfigurableJointMotion.Limited;
                joint.lowAngularXLimit = new SoftJointLimit { limit = -_rotateAngleLimit };
                joint.highAngularXLimit = new SoftJointLimit { limit = _rotateAngleLimit };
                joint.angularYLimit = joint.angularZLimit = new SoftJointLimit { limit = _jointAngleLimit };
                // With BoneCount 5, bone 1 gets start plus a quarter of the range and bone 4 gets
                // exactly the stop value. Bone 0 never reaches here, so the divisor is at least 1.
                float spring = Mathf.Lerp(_angularDriveSpringStart, _angularDriveSpringStop, (float)i / (_boneCount - 1));
                // The same spring acts on twist and swing; maximumForce float.MaxValue leaves it
                // uncapped, pulling toward the default target rotation.
                joint.angularXDrive = joint.angularYZDrive = new JointDrive { positionSpring = spring, maximumForce = float.MaxValue };
            }

            // The generator receives the same radius, length, count and flag used for the bones.
            var result = _meshGenerator.Create(_colliderRadius, _length, _boneCount, _restrictFirstBone);
            // The renderer goes on the parent, not on a bone.
            var skin = _parrent.AddComponent<SkinnedMeshRenderer>();
            skin.sharedMesh = result.mesh;
            skin.sharedMaterials = result.materials;
            // Array order matches bone index, which the mesh's bone weights refer to.
            skin.bones = System.Array.ConvertAll(bones, bone => bone.transform);
            // Returns the bones so callers can reach their bodies and joints.
            return bones;
        }
    }
}
