/*
 * Runs a dropped weapon: it falls under table gravity, bounces and loses horizontal speed on
 * controller hits, and once a move leaves it in place it becomes a still pickup with a sphere
 * collider on another layer. RespondStaticData reads the dropping player's id and then the weapon
 * id. These decide local ownership and the static data that InitializeVisuals uses to load the
 * appearance config and model. Only the locally owning client sends its position to the server, at
 * a table interval. Trigger enter, trigger exit and destroy add this drop to, or remove it from,
 * the pickup view for the main character.
 */
using ShareCode.AC;
using NetGame.Player;
using NetGame.Data;
using Gameplay;
using UnityEngine;
namespace NetGame.Weapon.Projectile
{
    public class NetWeaponDrop : NetProjectile
    {
        protected string ModelPath;
        protected Vector3 ModelScale;
        protected Vector3 ModelOffset;
        /// <summary>
        /// Read from the constant table when each instance is constructed; they scale the normal
        /// and tangential parts of the velocity on every bounce.
        /// </summary>
        protected float Restitution = ConstantTable.GetFloat(98984);
        protected float Friction = ConstantTable.GetFloat(98988);
        protected bool IsOwnedLocally;
        /// <summary>
        /// Child object that holds the mesh; it stays null until the model has loaded, and the
        /// settling code checks for that before adding the rotator.
        /// </summary>
        private GameObject bulletObj;
        /// <summary>
        /// Time and position of the last send, used by UpdateMotion to throttle sends and to skip
        /// unchanged positions.
        /// </summary>
        private float lastSendDataTime = ConstantTable.GetFloat(98992);
        private Vector3 lastSendPos = Vector3.zero;
        private WeaponPropertyStatic propertyStatic;
        public NetWeaponDrop()
            : base()
        {

        }

        public WeaponPropertyStatic PropertyStatic
        {
            get { return propertyStatic; }
            protected set { propertyStatic = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
            EngineUtil.ChangeLayer(gameObject, ConstantTable.GetInt(98800));
            Gravity = new Vector3(
                ConstantTable.GetFloat(98804), 
                ConstantTable.GetFloat(98808), 
                ConstantTable.GetFloat(98812)
                );
            // MoveController must already exist after base.Initialize, since its centre is set
            // here.
            MoveController.center = new Vector3(
                ConstantTable.GetFloat(98816), 
                ConstantTable.GetFloat(98820), 
                ConstantTable.GetFloat(98824)
                );
        }

        protected virtual void LoadConfigFromTable()
        {
            // PropertyStatic must be set by RespondStaticData first; the appearance id picks the
            // table row that supplies the model path, a per-axis scale and a per-axis offset, each
            // parsed with a table constant as the second argument.
            int appearance = this.PropertyStatic.AppearanceId1;
            // 获取外观资源路径
            CSVTable projectileAppearanceTable = CSVTableBundle.Load(StringTable.Get(1039));
            this.ModelPath = projectileAppearanceTable[appearance][StringTable.Get(60755)];
            this.ModelScale = new Vector3(
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(1273)], ConstantTable.GetFloat(98828)), 
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(1294)], ConstantTable.GetFloat(98832)), 
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(1315)], ConstantTable.GetFloat(98836))
                );
            this.ModelOffset = new Vector3(
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(68982)], ConstantTable.GetFloat(98840)), 
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(69019)], ConstantTable.GetFloat(98844)), 
                CastUtil.ParseFloat(projectileAppearanceTable[appearance][StringTable.Get(69056)], ConstantTable.GetFloat(98848))
                );

        }

        protected override void InitializeVisuals()
        {
            base.InitializeVisuals();
            // 根据静态数据获取要加载的子弹模型
            LoadConfigFromTable();
            // 加载子弹模型
            StartModelDownload();
        }

        public override void RespondStaticData(uint index, Util.RPCStreamParser parser, bool isOwnerReq)
        {
            // Stream order matters: player id first, then weapon id, then whatever the base reads.
            // IsOwnedLocally becomes true only when a local player command exists and its Cid
            // equals the sent id; otherwise it stays false and this client never sends positions.
            uint playerId;
            parser.Out(out playerId);
            var playerCmd = NetShortcut.GetPlayerCmd();
            if (playerCmd != null)
                IsOwnedLocally = playerCmd.Cid == playerId;

            this.PropertyStatic = new ShareCode.AC.WeaponPropertyStatic();
            int weaponId = ConstantTable.GetInt(98852);
            parser.Out(out weaponId);
            this.PropertyStatic.WeaponBaseId = new EquipBaseId(weaponId);
            NetGame.Data.WeaponPropertyStaticLoader.LoadStaticData(this.PropertyStatic);
            base.RespondStaticData(index, parser, isOwnerReq);
        }

        protected virtual void StartModelDownload()
        {
            string[] paths = new string[ConstantTable.GetInt(98856)];
            paths[ConstantTable.GetInt(98860)] = ModelPath;
            ResKit.ObjCache.StartDownload(paths, new ResKit.OnAllLoadFinish(OnModelLoaded),
            null, (ResKit.ObjCache.CacheType)ConstantTable.GetInt(98864), ResKit.ABContainer.GetABPathType((ResKit.ResGroup)ConstantTable.GetInt(98868)),
            ConstantTable.GetInt(98872) != 0);

        }
        protected void OnModelLoaded()
        {
            if (this == null)
                return;
            var _projectileAppearance = ResKit.ObjCache.GetObj(ModelPath);
            if (_projectileAppearance != null)
            {
                // The mesh goes under a new child placed at a table offset, so the scale and
                // offset from LoadConfigFromTable apply to the mesh itself, and the rotator added
                // on settling spins this child rather than the drop.
                bulletObj = new GameObject(StringTable.Get(69093));
                bulletObj.transform.parent = this.transform;
                bulletObj.transform.localPosition = new Vector3(
                    ConstantTable.GetFloat(98876), 
                    ConstantTable.GetFloat(98880), 
                    ConstantTable.GetFloat(98884)
                    );
                var _subBulletObj = EngineUtil.CreateMesh(bulletObj.transform, _projectileAppearance, 
                ConstantTable.GetInt(98888) != 0);
                if (_subBulletObj != null)
                {
                    _subBulletObj.transform.localScale = ModelScale;
                    _subBulletObj.transform.localPosition = ModelOffset;
                }
            }
        }

        protected NetGame.Player.NetPlayerPawnBase GetOwnerPawn()
        {
            if (Owner is NetGame.Player.NetPlayerPawnBase)
                return Owner as NetGame.Player.NetPlayerPawnBase;
            else if (Owner is NetWeaponBase)
                return (Owner as NetWeaponBase).Instigator as NetGame.Player.NetPlayerPawnBase;
            else
                return null;
        }

        protected override void UpdateMotion(float deltaTime)
        {
            // The real time is read before the base motion runs, and it is the clock compared
            // against lastSendDataTime.
            float realTime = TimeSource.GetTime(
                ConstantTable.GetInt(98892) != 0
                );
            base.UpdateMotion(deltaTime);
            if (IsOwnedLocally)
            {
                // A send happens when lastSendDataTime is below a table threshold or the table
                // interval has passed since it. The time is recorded even when the position has
                // not changed, so a still drop sends nothing and waits another full interval
                // before it checks again.
                if (lastSendDataTime < ConstantTable.GetFloat(98896) || realTime > lastSendDataTime 
                    + ConstantTable.GetFloat(98900))
                {
                    lastSendDataTime = realTime;
                    if (this.lastSendPos != this.transform.position)
                    {
                        lastSendPos = this.transform.position;
                        int protocol = ConstantTable.GetInt(98904);
                        // The argument array carries Position in a table slot and is sent under
                        // the table protocol id, cast to the RPC protocol enum.
                        object[] args = new object[ConstantTable.GetInt(98908)];
                        args[ConstantTable.GetInt(98912)] = Position;
                        this.CallServer((PRCFuncProtocol)(ushort)protocol, args);
                    }
                }
            }
        }

        protected override bool ShouldStopAtControllerHit(ControllerColliderHit hit, 
            float moveDistance, float dt)
        {
            if (hit == null || MoveController == null || this.transform == null)
                return ConstantTable.GetInt(98916) != 0;
            // 这一段是拿当前的矢量分别y轴和反弹面垂直的轴和反弹面平行的轴计算
            if (this.Velocity.x != ConstantTable.GetFloat(98920) 
                || this.Velocity.z != ConstantTable.GetFloat(98924)) //moving or bouncing off.
            {
                // The bounce and damping run only while x or z differ from the table values, so a
                // drop whose horizontal velocity already matches them only moves. vv is the normal
                // part, reflected with Restitution, and the tangential rest is scaled by Friction.
                Vector3 vv = Vector3.Dot(Velocity, hit.normal) * hit.normal;
                Velocity = -vv * Restitution + (Velocity - vv) * Friction;
                Vector3 bouncedVelocity = Velocity;
                // Damping scales the velocity by (1 - a*b*dt), with a and b from the table; if
                // that product reaches 1.5, the velocity becomes -0.5 times the bounced one, and
                // the dot test below catches the reversal.
                Velocity = Velocity - ConstantTable.GetFloat(98928) * Velocity * dt 
                    * ConstantTable.GetFloat(98932);
                if (Vector3.Dot(Velocity, bouncedVelocity) < ConstantTable.GetFloat(98936) 
                    || Velocity.sqrMagnitude < ConstantTable.GetFloat(98940))
                {
                    // A reversed or too-slow result keeps y and sets x and z to table values.
                    Velocity = new Vector3(ConstantTable.GetFloat(98944), Velocity.y, 
                        ConstantTable.GetFloat(98948));
                }
            }
            // Unlike the throwable, this move uses the full dt.
            Vector3 oldPos = this.transform.position;
            // The displacement is the velocity scaled by dt.
            MoveController.Move(Velocity * dt);
            // Exact equality means the controller could not move at all, which is the settle
            // condition.
            if (this.transform.position == oldPos)
            {
                // moved nothing
                Velocity = Vector3.zero;
                // Destroying the controller and nulling the field make the guard at the top of
                // this method return early on any later call.
                GameObject.Destroy(this.MoveController);
                this.MoveController = null;
                if (bulletObj != null)
                {
                    DorlaVio.Common.UtilityBehaviours.SimpleRotator rotator = 
                        this.bulletObj.AddComponent<DorlaVio.Common.UtilityBehaviours.SimpleRotator>();
                }
                //修改物体层级,让武器在碰撞停止后能被捡取
                EngineUtil.ChangeLayer(gameObject, ConstantTable.GetInt(98952));
                // The trigger flag, centre and radius of the collider come from the table;
                // OnTriggerEnter and OnTriggerExit below respond to it when it is a trigger.
                SphereCollider collider = this.transform.gameObject.AddComponent<SphereCollider>();
                if (collider != null)
                {
                    collider.isTrigger = ConstantTable.GetInt(98956) != 0;
                    collider.center = new Vector3(ConstantTable.GetFloat(98960), ConstantTable.GetFloat(98964),
                        ConstantTable.GetFloat(98968));
                    collider.radius = ConstantTable.GetFloat(98972);
                }
                return ConstantTable.GetInt(98976) != 0;
            }
            return ConstantTable.GetInt(98980) != 0;
        }

        public void OnTriggerEnter(Collider param)
        {
            // Only the main character counts, and a drop is added only when the pickup view holds
            // no drops, so this path registers at most one drop in the view.
            NetGame.Player.NetPlayerPawnBase player = GetPawnFromCollider(param);
            if (player != null)
            {
                if (player.IsMainChar)
                {
                    if (!BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().HasWeaponDrops()) 
                    BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().AddWeaponDrop(this);

                }
            }
        }

        public void OnTriggerExit(Collider param)
        {
            NetGame.Player.NetPlayerPawnBase player = GetPawnFromCollider(param);
            if (player != null)
            {
                if (player.IsMainChar)
                {
                    // Removal is requested with this drop whenever the view holds any drops.
                    if (BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().HasWeaponDrops()) 
                    BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().RemoveWeaponDrop(this);
                }
            }
        }

        public void OnDestroy()
        {
            // Destroying the drop also asks the view to remove it when the view holds any drops,
            // matching what leaving range does.
            if (BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().HasWeaponDrops()) 
            BehaviourLocator<PickupWeaponView, UISystem.PickupWeaponBhvr>.GetInstance().RemoveWeaponDrop(this);
        }

        private NetGame.Player.NetPlayerPawnBase GetPawnFromCollider(Collider player)
        {
            if (player != null)
            {
                // Looks for the pawn only on the collider's own GameObject; a null collider, or no
                // pawn component there, gives null.
                return player.gameObject.GetComponent<NetGame.Player.NetPlayerPawnBase>();
            }
            return null;
        }
    }
}
