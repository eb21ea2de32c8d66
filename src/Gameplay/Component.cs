using System;
using UnityEngine;

namespace Gameplay
{
    #region Camera

    public sealed class CameraController : ObClassBase
    {
        private EntityPlan mCameraMode = null;
        private Camera mCamera = null;

        private float lookX;
        private float lookY;
        private float fakeFOV;
        private float distance;

        public float Roll
        {
            get { return mRoll; }
            set { mRoll = value; }
        }

        public static CameraController Instance;
        private float minPitch;
        private float maxPitch;
        private bool isLocked;
        private Transform followTarget;
        private float mRoll = 0.0f;
        private float Height = 0f;

        /// <summary>
        /// The last one made is the one the player module drives.
        /// </summary>
        public CameraController()
        {
            Instance = this;
        }

        /// <summary>
        /// Makes the main camera follow the given transform.
        /// </summary>
        public void SetFollowTarget(Transform target)
        {
            followTarget = target;
            mCamera = Camera.main;
        }

        /// <summary>
        /// Follows an entity, or nothing with null.
        /// </summary>
        public void SetTargetBehaviour(Entity2 entity)
        {
            mCameraMode = null;
            followTarget = entity != null ? entity.CachedTransform : null;
        }

        /// <summary>
        /// Hands the camera to a camera mode (a turret's, a projectile's).
        /// </summary>
        public void SetTargetBehaviour(EntityPlan mode)
        {
            mCameraMode = mode;
        }

        /// <summary>
        /// The field of view to aim with and the pitch range the view is kept in.
        /// </summary>
        public void SetAimingFOV(float fov, float pitchMin, float pitchMax)
        {
            fakeFOV = fov;
            minPitch = pitchMin;
            maxPitch = pitchMax;
        }

        public Vector3 GetViewDir()
        {
            Camera camera = mCamera != null ? mCamera : Camera.main;
            return camera != null ? camera.transform.forward : Vector3.forward;
        }

        /// <summary>
        /// Puts the camera on what it follows: the camera mode's target when a mode is set,
        /// else the followed transform, raised by Height and rolled by Roll.
        /// </summary>
        public void UpdatePosition()
        {
            if (isLocked)
            {
                return;
            }
            if (mCamera == null)
            {
                mCamera = Camera.main;
            }
            Transform target = followTarget;
            if (mCameraMode != null)
            {
                mCameraMode.Execute();
                target = mCameraMode.GetTargetTransform();
            }
            if (mCamera == null || target == null)
            {
                return;
            }
            mCamera.transform.position = target.position + Vector3.up * Height;
            mCamera.transform.rotation = target.rotation * Quaternion.Euler(0f, 0f, mRoll);
        }

        /// <summary>
        /// Applies the aiming field of view once one is set.
        /// </summary>
        public void ApplyAimingFOV()
        {
            if (mCamera != null && fakeFOV > 0f)
            {
                mCamera.fieldOfView = fakeFOV;
            }
        }
    }
    #endregion

    internal sealed class LayerIndices : ObClassBase
    {
        public LayerIndices()
        {
        }
        /// <summary>
        /// Layer indices are resolved by name once, on first use of the class.
        /// </summary>
        public static readonly int GroundLayer = LayerMask.NameToLayer(StringTable.ays(35967));
        public static readonly int ActorLayer = LayerMask.NameToLayer(StringTable.ays(35982));
        public static readonly int WeaponLayer = LayerMask.NameToLayer(StringTable.ays(35993));
        public static readonly int ProjectileLayer = LayerMask.NameToLayer(StringTable.ays(36022));
        public static readonly int TriggerLayer = LayerMask.NameToLayer(StringTable.ays(36069));
        public static readonly int EnemyLayer = LayerMask.NameToLayer(StringTable.ays(36104));
        public static readonly int ShieldLayer = LayerMask.NameToLayer(StringTable.ays(36111));
        public static readonly int EffectLayer = LayerMask.NameToLayer(StringTable.ays(36124));
    }

    /// <summary>
    /// 射线层标识
    /// </summary>
    sealed class LayerMasks : ObClassBase
    {
        public LayerMasks()
        {
        }
        static LayerMasks()
        {
            // The & 31 keeps the shift inside a 32-bit mask. A layer name that is not found gives
            // -1, which becomes bit 31.
            GroundMask = 1 << (LayerIndices.GroundLayer & 31);
            ActorMask = 1 << (LayerIndices.ActorLayer & 31);
            ProjectileMask = 1 << (LayerIndices.WeaponLayer & 31) | 1 << (LayerIndices.ProjectileLayer & 31);
            TriggerMask = 1 << (LayerIndices.TriggerLayer & 31);
            EnemyMask = 1 << (LayerIndices.EnemyLayer & 31);
            ShieldMask = 1 << (LayerIndices.ShieldLayer & 31);
            // SelfMask comes from a constant, not from a layer name.
            SelfMask = Constants.ayn(40850);
            // HitMask must be assigned after SelfMask, ActorMask and EnemyMask, and WalkableMask
            // after HitMask, because each reads the earlier values.
            HitMask = SelfMask | ActorMask | EnemyMask;
            WalkableMask = GroundMask | HitMask;
        }
        public static readonly int HitMask;
        public static readonly int GroundMask;
        public static readonly int ActorMask;
        public static readonly int ProjectileMask;
        public static readonly int TriggerMask;
        public static readonly int EnemyMask;
        public static readonly int ShieldMask;
        public static readonly int SelfMask;
        public static readonly int WalkableMask;
    }

    public partial struct LayerMaskValue : ObClassBase
    {
        private uint value__;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static LayerMaskValue FromValue(int a)
        {
            LayerMaskValue r;
            r.value__ = (uint)a;
            return r;
        }

        /// <summary>
        /// Two values are equal when they wrap the same raw value.
        /// </summary>
        public static bool AreEqual(LayerMaskValue a, LayerMaskValue b)
        {
            return a.value__ == b.value__;
        }
        public static LayerMaskValue Default = FromValue(0);
    }

    public partial struct EntityTag : ObClassBase
    {
        public EntityTag(int value)
        {
            this.value = value;
        }
        /// <summary>
        /// Values of another type fall back to the base equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is EntityTag) return AreEqual(this, (EntityTag)obj);
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // The hash comes from the base, not from value, so equal tags from AreEqual are not
            // guaranteed to share a hash code.
            return base.GetHashCode();
        }
        int value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static EntityTag FromValue(int a)
        {
            return new EntityTag(a);
        }

        /// <summary>
        /// Two values are equal when they wrap the same raw value.
        /// </summary>
        public static bool AreEqual(EntityTag a, EntityTag b)
        {
            return a.value == b.value;
        }
        public static EntityTag Player = FromValue(Constants.ayn(40858));
        public static EntityTag Enemy = FromValue(Constants.ayn(40862));
        public static EntityTag Neutral = FromValue(Constants.ayn(40866));
        public static EntityTag Friendly = FromValue(Constants.ayn(40870));
        public static EntityTag Hostile = FromValue(Constants.ayn(40874));
        public static EntityTag Passive = FromValue(Constants.ayn(40878));
        public static EntityTag Boss = FromValue(Constants.ayn(40882));
        public static EntityTag Summon = FromValue(Constants.ayn(40886));
    }
}
