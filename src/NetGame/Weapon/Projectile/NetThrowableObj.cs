/*
 * Runs a thrown object that flies under a table-defined gravity, spins about a random axis, and
 * bounces off whatever its character controller hits until its horizontal speed drops below a
 * threshold. Initialize sets the launch velocity and spin. RespondStaticData reads the weapon id
 * from the RPC stream and loads the static data that InitializeVisuals then needs to find the
 * model path, start the asynchronous download and start flight sounds. OnModelLoaded attaches the
 * mesh when the download finishes, and each controller hit reflects the velocity and picks a new
 * spin axis.
 */
using System;
using ShareCode.AC;
using NetGame.Data;
using Gameplay;
using UnityEngine;
namespace NetGame.Weapon.Projectile
{
    public class NetThrowableObj : NetProjectile
    {
        protected bool Spinning;
        protected Vector3 SpinAxis;
        protected float SpinSpeed;
        protected float Restitution;
        protected float Friction;
        protected string ModelPath;
        private WeaponPropertyStatic __propertyStatic;
        public NetThrowableObj()
            : base()
        {
            // Initialize sets Spinning and SpinSpeed again from other table entries, so only
            // Restitution and Friction keep the values read here.
            Spinning = (ConstantTable.GetInt(98784) != 0);
            SpinSpeed = ConstantTable.GetFloat(98788);
            Restitution = ConstantTable.GetFloat(98792);
            Friction = ConstantTable.GetFloat(98796);
        }

        public WeaponPropertyStatic PropertyStatic
        {
            get { return __propertyStatic; }
            protected set { __propertyStatic = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
            EngineUtil.ChangeLayer(gameObject, ConstantTable.GetInt(98652));
            // 万有引力定律
            this.Gravity = new Vector3(
                ConstantTable.GetFloat(98656), 
                ConstantTable.GetFloat(98660), 
                ConstantTable.GetFloat(98664)
                );
            // Velocity is assigned only when there is an owner; the launch follows the owner's
            // facing, scaled by a table speed.
            if (this.Owner != null)
            {
                // 初速度
                this.Velocity = this.Owner.transform.forward * ConstantTable.GetFloat(98668);
            }
            Spinning = (ConstantTable.GetInt(98672) != 0);
            // Each component comes from the int overload of Random.Range, whose upper bound is
            // exclusive, and the result is normalized so SpinSpeed alone sets the rate; if all
            // three come out zero, Normalize leaves a zero axis.
            SpinAxis.x = UnityEngine.Random.Range(ConstantTable.GetInt(98676), ConstantTable.GetInt(98680));
            SpinAxis.y = UnityEngine.Random.Range(ConstantTable.GetInt(98684), ConstantTable.GetInt(98688));
            SpinAxis.z = UnityEngine.Random.Range(ConstantTable.GetInt(98692), ConstantTable.GetInt(98696));
            SpinAxis.Normalize();
            SpinSpeed = ConstantTable.GetFloat(98700);
        }

        protected virtual void LoadModelPathFromTable()
        {
            // PropertyStatic must already be filled by RespondStaticData, since the appearance id
            // comes from it and selects the row of the appearance table.
            int appearance = this.PropertyStatic.AppearanceId1;
            // 获取外观资源路径
            CSVTable projectileAppearanceTable = CSVTableBundle.Load(StringTable.Get(1039));
            ModelPath = projectileAppearanceTable[appearance][StringTable.Get(60755)];
        }

        public override void RespondStaticData(uint index, Util.RPCStreamParser parser, bool isOwnerReq)
        {
            // The weapon id is read from the stream before the parser goes to the base, so it must
            // come first in the stream for this type; the static data loaded from it is what
            // LoadModelPathFromTable reads later.
            this.PropertyStatic = new ShareCode.AC.WeaponPropertyStatic();
            int weaponId = ConstantTable.GetInt(98704);
            parser.Out(out weaponId);
            this.PropertyStatic.WeaponBaseId = new EquipBaseId(weaponId);
            NetGame.Data.WeaponPropertyStaticLoader.LoadStaticData(this.PropertyStatic);
            base.RespondStaticData(index, parser, isOwnerReq);
        }

        protected override void InitializeVisuals()
        {
            base.InitializeVisuals();
            //设置发射方向
            transform.forward = Velocity.normalized;
            // 根据静态数据获取要加载的子弹模型
            LoadModelPathFromTable();
            //加载子弹模型
            StartModelDownload();
            // Flight sound starts right after the download is requested, not when the model
            // arrives, because the download completes separately through OnModelLoaded.
            OnVisualsInitialized();
        }

        protected virtual void StartModelDownload()
        {
            // The array size and the slot that holds ModelPath both come from the table;
            // OnModelLoaded is the completion callback and fetches the loaded object back by
            // ModelPath.
            string[] paths = new string[ConstantTable.GetInt(98708)];
            paths[ConstantTable.GetInt(98712)] = ModelPath;
            ResKit.ObjCache.StartDownload(paths, new ResKit.OnAllLoadFinish(OnModelLoaded),
            null, (ResKit.ObjCache.CacheType)ConstantTable.GetInt(98716), ResKit.ABContainer.GetABPathType((ResKit.ResGroup)ConstantTable.GetInt(98720)), 
            ConstantTable.GetInt(98724) != 0);
        }

        protected virtual void OnVisualsInitialized()
        {
            LogicFlyingSound();
        }

        /// <summary>
        /// The sound and effects of the object in flight, started once it is shown.
        /// </summary>
        protected virtual void LogicFlyingSound()
        {
        }

        protected void OnModelLoaded()
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // download that finishes after the object is gone does nothing.
            if (this == null)
                return;
            var _projectileAppearance = ResKit.ObjCache.GetObj(ModelPath);
            if (_projectileAppearance != null)
            {
                EngineUtil.CreateMesh(Transform, _projectileAppearance, ConstantTable.GetInt(98728) != 0);
            }
        }

        protected NetGame.Player.NetPlayerPawnBase GetOwnerPawn()
        {
            // The owner is either a pawn itself or a weapon whose Instigator is taken as the pawn;
            // any other owner, or an instigator that is not a pawn, yields null.
            if (Owner is NetGame.Player.NetPlayerPawnBase)
                return Owner as NetGame.Player.NetPlayerPawnBase;
            else if (Owner is NetWeaponBase)
                return (Owner as NetWeaponBase).Instigator as NetGame.Player.NetPlayerPawnBase;
            else
                return null;
        }

        protected void PlayTeamSound(SoundType soundType)
        {
            // The sound plays through the owner's animation event handler only when the owner
            // pawn, the main character and the handler all exist and the owner is a teammate of
            // the main character.
            NetGame.Player.NetPlayerPawnBase _owner = GetOwnerPawn();
            NetGame.Player.NetPlayerPawnBase _main = NetGame.NetShortcut.GetMainChar();
            if (_owner != null)
            {
                if (_main != null)
                {
                    if (_owner.IsTeammate(_main))
                    {
                        AnimEventHandler _eventHandle = _owner.GetAnimEventHandler();
                        if (_eventHandle != null)
                        {
                            _eventHandle.PlayPlayerSound(soundType);
                        }
                    }
                }
            }
        }

        protected override void UpdateMotion(float deltaTime)
        {
            // Rotates by SpinSpeed * deltaTime degrees about SpinAxis, so the SpinSpeed set on a
            // settling hit governs the rotation in later frames.
            if (Spinning)
                this.Transform.Rotate(SpinAxis, SpinSpeed * deltaTime, (Space)ConstantTable.GetInt(98732));
        }

        protected override bool ShouldStopAtControllerHit(ControllerColliderHit hit, float moveDistance, float dt)
        {
            if (hit == null || MoveController == null || this.transform == null)
                return ConstantTable.GetInt(98736) != 0;
            // vv is the part of the velocity along the surface normal; it is flipped and scaled by
            // Restitution, while the tangential rest is scaled by Friction. Example: Velocity
            // (3,-4,0) on normal (0,1,0) gives vv (0,-4,0) and a new Velocity of (3*Friction,
            // 4*Restitution, 0).
            Vector3 vv = Vector3.Dot(Velocity, hit.normal) * hit.normal;
            Velocity = -vv * Restitution + (Velocity - vv) * Friction;
            // Only the part of the frame not yet used is spent moving again: with dt 0.1,
            // moveLength 0.3 and moveDistance 1, dt becomes 0.07.
            dt = dt - dt * hit.moveLength / moveDistance;
            MoveController.Move(Velocity * dt);
            Vector3 tempV = Velocity;
            // The stop test uses the speed with y replaced by a table value, so the vertical speed
            // does not count toward it.
            tempV.y = ConstantTable.GetFloat(98740);
            if (tempV.magnitude < ConstantTable.GetFloat(98744))
            {
                // Settling resets the rotation to identity, clears the velocity, sets the spin
                // speed from the table and returns a table-defined result.
                this.transform.rotation = Quaternion.identity;
                Velocity = Vector3.zero;
                SpinSpeed = ConstantTable.GetFloat(98748);
                return ConstantTable.GetInt(98752) != 0;
            }
            // Each bounce that does not settle picks a fresh random spin axis.
            if (Spinning)
            {
                SpinAxis.x = UnityEngine.Random.Range(ConstantTable.GetInt(98756), ConstantTable.GetInt(98760));
                SpinAxis.y = UnityEngine.Random.Range(ConstantTable.GetInt(98764), ConstantTable.GetInt(98768));
                SpinAxis.z = UnityEngine.Random.Range(ConstantTable.GetInt(98772), ConstantTable.GetInt(98776));
                SpinAxis.Normalize();
            }
            return ConstantTable.GetInt(98780) != 0;
        }
    }
}
