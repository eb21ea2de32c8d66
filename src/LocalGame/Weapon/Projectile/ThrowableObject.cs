/*
 * Base for thrown objects. SetParam sets the item and velocity, faces along the flight, then runs
 * OnSetVelocity, LoadConfig, PreloadAsset, InitMesh and onReady in that order. LoadConfig takes
 * the asset path from the appearance table, PreloadAsset downloads it, and SpawnMesh builds the
 * mesh once it arrives. In flight the object spins about a random axis each step; each bounce
 * damps the velocity and finishes the rest of the step, then either brings the object to rest or
 * picks a new spin axis.
 */
using GameBase;
using System;
using ResKit;
using UnityEngine;

namespace LocalGame.Weapon.Projectile
{
    public class ThrowableObject : Projectile
    {
        protected bool spinEnabled = true;
        protected Vector3 spinAxis;
        protected float spinSpeed;
        protected float bounceDamping;
        protected float friction;

        private ItemWeapon itemWeapon = null;

        protected string assetPath;

        /// <summary>
        /// Horizontal speed below which a bounce leaves the object at rest.
        /// </summary>
        protected const float EPSILON = MathUtil.EPSILON_PHY;

        public ItemWeapon ItemWeapon
        {
            get { return itemWeapon; }
            protected set { itemWeapon = value; }
        }

        public ThrowableObject()
        {
            spinEnabled = true;
            spinSpeed = 700;
            bounceDamping = 0.4f;
            friction = 0.6f;
        }

        public override void Initialize()
        {
            base.Initialize();
            EngineUtil.ChangeLayer(gameObject, 0);
            // Replaces the (0,-300,0) set by base Initialize; SetParam later replaces the small
            // forward velocity given here.
            gravityAcceleration = new Vector3(0, -9.8f * 60, 0);
            
            if (instigatorActor != null)
            {
                velocity = instigatorActor.transform.forward * 1.0f;
            }
            // Random rotation
            spinEnabled = true;
            spinAxis.x            = UnityEngine.Random.Range(-1.0f, 1.0f);
            // Only y is limited to non-negative values before the axis is normalized.
            spinAxis.y            = UnityEngine.Random.Range(0.0f, 1.0f);
            spinAxis.z            = UnityEngine.Random.Range(-1.0f, 1.0f);
            spinAxis.Normalize();
            spinSpeed   = 700;
        }

        public void SetParam(ItemWeapon _itemWeapon, Vector3 _velocity)
        {
            ItemWeapon = _itemWeapon;
            velocity = _velocity;

            transform.forward = velocity.normalized;
            OnSetVelocity();
            // LoadConfig must come before PreloadAsset, which downloads whatever assetPath holds
            // at that moment.
            LoadConfig();
            PreloadAsset();
            InitMesh();
            onReady();
        }

        /// <summary>
        /// Runs once the throw's velocity is set.
        /// </summary>
        protected virtual void OnSetVelocity()
        {
        }

        /// <summary>
        /// Runs when the object is set up and thrown (SetParam).
        /// </summary>
        protected virtual void onReady()
        {
        }

        virtual protected void LoadConfig() 
        {
            int appearId = ItemWeapon.AppearanceId;
            CSVTable weaponCSV = CSVTableBundle.Load(Strings.WEAPON_APPEARANCE_PATH);
            assetPath = weaponCSV[appearId][Strings.THROW_OBJECT];
        }

        virtual protected void PreloadAsset()
        {
            string[] paths = { assetPath };
            ObjCache.StartDownload(paths, SpawnMesh, null, ObjCache.CacheType.NoneCleanOut, ABContainer.GetABPathType(ResGroup.Head), false);
        }

        virtual protected void InitMesh()
        {

        }

        protected void SpawnMesh()
        {
            // Unity treats a destroyed object as null, so a download that finishes late does
            // nothing.
            if (this == null)
                return;
            UnityEngine.Object obj = ObjCache.GetObj(assetPath);
            if (obj != null)
            {
                EngineUtil.CreateMesh(transform, obj, false);
            }
        }

        /// <summary>
        /// Resolves the player behind the throw: the instigator itself, a weapon's instigator or a
        /// vehicle's driver; any other instigator gives null.
        /// </summary>
        protected PlayerPawnBase GetInstigatorPlayer()
        {
            if (instigatorActor is PlayerPawnBase)
                return instigatorActor as PlayerPawnBase;

            if (instigatorActor is WeaponBase)
                return ((WeaponBase)instigatorActor).Instigator as PlayerPawnBase; 
            
            if(instigatorActor is GameVehicle.VehicleBase)
                return ((GameVehicle.VehicleBase)instigatorActor).Driver as PlayerPawnBase;
            return null;
        }

        protected void PlaySound(SoundType soundType)
        {
            PlayerPawnBase playerPawn = GetInstigatorPlayer();
            if (playerPawn == null)
            {
                return;
            }
            if (PlayerController.TheController == null || PlayerController.TheController.MyPawn == null)
            {
                return;
            }
            // Sound plays only when the thrower is in the local player's camp, and it plays
            // through the thrower's animation event handler.
            if (playerPawn.mCampIndex != PlayerController.TheController.MyPawn.mCampIndex)
            {
                return;
            }
            {
                AnimEventHandler eventHandler = playerPawn.GetAnimEventHandler();
                if (eventHandler != null)
                {
                    eventHandler.PlayPlayerSound(soundType);
                }
            }
        }

        override protected void CustomTransformProcess(float realMoveTime)
        {
            if (spinEnabled == false)
                return;
            // Example: 700 degrees per second over a 0.3-second step turns the object 210 degrees.
            transform.Rotate(spinAxis, spinSpeed * realMoveTime, Space.Self);
        }

        override protected bool ShouldBounce(ControllerColliderHit hit, float len, float realMoveTime)
        {
            // Returning true here skips gravity for the step and leaves velocity unchanged.
            if (hit == null || controller == null || transform == null)
                return true;
            Vector3 normVelAlongNormal = Vector3.Dot(velocity, hit.normal) * hit.normal;
            // Example: velocity (10,-20,0) on normal (0,1,0) gives (0,8,0) + (6,0,0) = (6,8,0).
            velocity = -normVelAlongNormal * bounceDamping + (velocity - normVelAlongNormal) * friction;
            // Keeps only the time left after the hit: with 0.3 s, a moveLength of 1 and a len of
            // 4, it becomes 0.225.
            realMoveTime -= realMoveTime * hit.moveLength / len;

            // Finishes the step with the bounced velocity.
            controller.Move(velocity * realMoveTime);

            Vector3 velLast = velocity;
            velLast.y = 0;
            // Only horizontal speed decides rest, so an object still moving up or down but not
            // sideways stops.
            if (velLast.magnitude < EPSILON)
            {
                transform.rotation = Quaternion.identity;
                velocity = Vector3.zero;
                spinSpeed = 0;
                return true;
            }
            if (spinEnabled)
            {
                spinAxis.x = UnityEngine.Random.Range(-1.0f, 1.0f);
                spinAxis.y = UnityEngine.Random.Range(0.0f, 1.0f);
                spinAxis.z = UnityEngine.Random.Range(-1.0f, 1.0f);
                spinAxis.Normalize();
            }
            // Returning false lets Projectile.Update apply gravity.
            return false;
        }
    }
}
