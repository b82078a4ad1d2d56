using System;
using WelnoLio.RopeGenerator.MeshGenerator;
using UnityEngine;

namespace WelnoLio.RopeGenerator
{
    /// <summary>
    /// Holds the settings for a jointed-bone rope. Only Length and ColliderRadius are validated;
    /// every other setter accepts zero or negative values.
    /// </summary>
    public class RopeGenerator
    {
        private readonly IRopeMeshGenerator _meshGenerator;
        private GameObject _parrent;

        private float _colliderRadius;
        private float _length;
        private float _massOfBone;
        private int _boneCount;
        /// <summary>
        /// Joint limits are whole numbers, so fractional angles cannot be set.
        /// </summary>
        private int _jointAngleLimit;
        private int _rotateAngleLimit;
        private bool _restrictFirstBone;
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
        /// <summary>
        /// The start and stop spring values are set independently, and nothing enforces an order
        /// between them.
        /// </summary>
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
        public int BoneCount
        {
            get { return _boneCount; }
            set
            {
                _boneCount = value;
            }
        }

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
                // Zero or a negative value throws before assignment, so the previous length is
                // kept.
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
                // The same rule as Length applies: zero or a negative value throws, and the old
                // radius stays.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ColliderRadius must be greater than zero");
                _colliderRadius = value;
            }
        }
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

        public GameObject[] MakeOne()
        {
            return null;
        }
    }
}
