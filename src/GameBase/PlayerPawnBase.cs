/*
 * Implements a player pawn on top of PawnBase. The constructor fills tuning fields from
 * Gameplay.ConstantTable, and Initialize then binds the CharacterController and CharacterMotor
 * found on the pawn's transform, so movement code must not run before Initialize. Each Update
 * ticks the body shapes and runs UpdateMovement, which applies friction to velocityCache, feeds it
 * to the motor, re-measures velocity from the real displacement, applies any knock-back arc and
 * picks a camera animation. When the pawn is dead, Update then pins it to its ragdoll. Visibility,
 * raycast layers and body-shape colliders are linked: the Visible setter calls
 * SetRenderersVisible, which can call IgnoreRaycast, which saves and swaps layers through
 * savedLayer. Respawn restores HP, re-possesses through the owning PlayerController and resets
 * movement, view and visibility before raising eventRespawn.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using LocalGame.Event;

namespace GameBase
{
    /// <summary>
    /// 玩家角色
    /// </summary>
    public class PlayerPawnBase : PawnBase
    {
        const float EyeHeightDefault = 0.5f;

        /// <summary>
        /// Vertical offset added to Position by GetEyePosition when no ragdoll spine bone is
        /// available; the constructor sets it from the constant table.
        /// </summary>
        protected float eyeHeight;
        //站
        protected float Height;

        protected bool CanMove;

        /// <summary>
        /// 控制器
        /// </summary>
        protected CharacterController CharacterBody;

        /// <summary>
        /// Returns MotorComponent, which stays null until Initialize finds a CharacterMotor on the
        /// transform, so callers before that point get null.
        /// </summary>
        public CharacterMotor Motor
        {
            get { return MotorComponent; }
        }

        /// <summary>
        /// 参考CharacterMotor类，用这个类去运算，这个类再调用characterController.Move函数，进行位移。
        /// </summary>
        protected CharacterMotor MotorComponent;

        public CharacterController CharController
        {
            get
            {
                return CharacterBody;
            }
        }


        /// <summary>
        /// Writes are ignored while Dead. Otherwise the new acceleration is stored for
        /// ApplyFriction, and velocityCache is turned to point along it while keeping its speed: a
        /// velocity of (3,0,4), speed 5, given acceleration (0,0,2) becomes (0,0,5). A zero
        /// acceleration normalizes to the zero vector, so it also zeroes velocityCache.
        /// </summary>
        public override Vector3 Acceleration
        {
            get
            {
                return acceleration;
            }
            set
            {
                if (!Dead)
                {

                    acceleration = value;

                    float originalMagnitude = velocityCache.magnitude;

                    velocityCache = acceleration.normalized * originalMagnitude;
                }
            }
        }

        // Properties
        public float PawnHeight
        {
            get { return Height; }
        }

        /// <summary>
        /// Uses an explicit cast, so an Owner of any type other than PlayerController throws
        /// instead of returning null; only a null Owner yields null.
        /// </summary>
        public PlayerController Controller
        {
            get
            {
                if (Owner != null)
                {
                    return (PlayerController)Owner;
                }
                return null;
            }
        }


        // Methods

        public PlayerPawnBase()
        {
            // Height set here is only a starting value, because Initialize replaces it with the
            // CharacterController's own height.
            eyeHeight = Gameplay.ConstantTable.nif(71623);
            Height = Gameplay.ConstantTable.nif(71627);
            WeaponList = new List<Weapon>();
            PropStore = new PropsContainer();
            knockStartTime = Gameplay.ConstantTable.nif(71631);
            knockVelocity = Vector3.zero;

            friction = Gameplay.ConstantTable.nif(71635);
            accelRate = Gameplay.ConstantTable.nif(71639);

            punchAngleOffset = new Vector3(Gameplay.ConstantTable.nif(71643), Gameplay.ConstantTable.nif(71647), Gameplay.ConstantTable.nif(71651));

            tuningOffset = new Vector3(Gameplay.ConstantTable.nif(71655), Gameplay.ConstantTable.nif(71659), Gameplay.ConstantTable.nif(71663));

            tuningValueA = Gameplay.ConstantTable.nif(71667);

            tuningValueB = Gameplay.ConstantTable.nif(71671);
            BaseSpeed = Gameplay.ConstantTable.nif(71675);

            cachedName = string.Empty;
            cachedOffset = Vector3.zero;

            RespawnState = Gameplay.ConstantTable.ayn(71679);
            canPickupScenePickup = Gameplay.ConstantTable.ayn(71683) != 0;

            BodyShapes = new PawnBodyShapeContainer();
            IsFirstView = Gameplay.ConstantTable.ayn(71687) != 0;

            isVisible = Gameplay.ConstantTable.ayn(71691) != 0;
        }

        /// <summary>
        /// Static, so all player pawns share these limits; maxPitch and minPitch are the bounds
        /// LimitCameraView clamps against.
        /// </summary>
        public static int maxPitch = Gameplay.ConstantTable.ayn(71695);
        public static int minPitch = Gameplay.ConstantTable.ayn(71699);
        public static int maxPitch3rd = Gameplay.ConstantTable.ayn(71703);
        public static int minPitch3rd = Gameplay.ConstantTable.ayn(71707);

        /// <summary>
        /// 延时设置无敌(在主角被弹飞之后，一段时间内无敌)
        /// </summary>
        /// <param name="isSupper"></param>
        /// <param name="delayTime"></param>
        public void DelaySetSupper(bool isSupper, float delayTime)
        {
            // A delay at or below this table threshold applies the flag at once, so no coroutine
            // is started for it.
            if (delayTime <= Gameplay.ConstantTable.nif(71611))
            {
                IsSuper = isSupper;
                return;
            }
            // The coroutine runs on this MonoBehaviour, so deactivating or destroying the pawn
            // before the wait ends means the flag is never set; overlapping calls each finish on
            // their own, and the last one to finish wins.
            var delay = StartCoroutine(AddSupperMode(isSupper, delayTime));
        }

        System.Collections.IEnumerator AddSupperMode(bool isSupper, float delayTime)
        {
            // WaitForSeconds counts scaled time, so Time.timeScale stretches or shrinks the delay.
            yield return new WaitForSeconds(delayTime);

            IsSuper = isSupper;
        }

        public override void Initialize()
        {
            base.Initialize();

            SetDefaultLayer();

            // Must be fetched before the next lines, which read the capsule's radius and height
            // and then let UpdateCapsuleHeight write to it.
            CharacterBody = Transform.GetComponent<CharacterController>();


            bodyRadius = CharacterBody.radius;
            // From here on Height is the controller's authored height, and UpdateCapsuleHeight
            // scales the capsule from this value.
            Height = CharacterBody.height;

            BodyShapes.Init(this);
            UpdateCapsuleHeight();

            MotorComponent = Transform.GetComponent<CharacterMotor>();

            texType = (TextureType)Gameplay.ConstantTable.ayn(71243);
        }

        public override void Destroy()
        {
            // playerEntity exists only after AnimFinish has run; it is told of the death before
            // the body shapes and the base class are torn down.
            if (playerEntity != null)
            {
                playerEntity.OnDeath();
            }

            BodyShapes.Destroy();

            base.Destroy();
        }

        /// <summary>
        /// With a motor this returns the input direction that UpdateMovement copied from
        /// velocityCache before moving, that is, the velocity the last step asked for rather than
        /// the one it measured afterwards.
        /// </summary>
        public override Vector3 GetVelocity()
        {
            if (MotorComponent != null)
            {
                return MotorComponent.inputMoveDirection;
            }
            return velocityCache;
        }

        protected void SetDefaultLayer()
        {
            gameObject.layer = Gameplay.ConstantTable.ayn(71247);
        }


        protected override void OnDeath()
        {
            base.OnDeath();
        }

        public override void IgnoreRaycast(bool ignore)
        {

            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // calls that arrive after destruction do nothing.
            if (this == null)
            {
                return;
            }
            base.IgnoreRaycast(ignore);

            BodyShapes.IgnoreRaycast(ignore);

            // The current layer is saved only when it differs from this table layer, so calling
            // with ignore true twice does not overwrite savedLayer with the layer set for
            // ignoring.
            if (ignore == true)
            {
                if (Transform.gameObject.layer != Gameplay.ConstantTable.ayn(71251))
                {
                    savedLayer = Transform.gameObject.layer;
                }
            }


            Transform test_trans = this.gameObject.transform;

            if (test_trans != null)
            {
                // GetComponents returns only the colliders on this GameObject, so coll.gameObject
                // is the pawn's own object in each iteration.
                Collider[] all_colliders = test_trans.GetComponents<Collider>();

                for (int i = Gameplay.ConstantTable.ayn(71255); i < all_colliders.Length; i += Gameplay.ConstantTable.ayn(71267))
                {
                    Collider coll = all_colliders[i];

                    // On ignore, colliders still on the saved layer move to a table layer; on
                    // un-ignore, colliders on a table layer go back to savedLayer. Un-ignoring is
                    // therefore correct only when an ignore call has set savedLayer first.
                    if (ignore == true)
                    {
                        if (coll.gameObject.layer == savedLayer)
                        {
                            coll.gameObject.layer = Gameplay.ConstantTable.ayn(71259);
                        }
                    }
                    else
                    {
                        if (coll.gameObject.layer == Gameplay.ConstantTable.ayn(71263))
                        {
                            coll.gameObject.layer = savedLayer;
                        }

                    }
                }

                test_trans = test_trans.parent;
            }
        }

        public void Update()
        {
            // Order matters: base update, then body shapes, then movement, and the ragdoll follow
            // comes last so that a dead pawn ends the frame at its corpse.
            base.Update();
            BodyShapes.Update();

            UpdateMovement();
            FollowRagdollWhenDead();
        }

        public override Vector3 GetEyePosition()
        {

            // After death, with a ragdoll whose spine bone was found in CreateRagdollObject, the
            // eye is the bone position; otherwise it is Position raised by eyeHeight.
            if (ragdollObject != null)
            {
                if (spineBone != null)
                {
                    return spineBone.position;
                }
            }
            return Position + new Vector3(Gameplay.ConstantTable.nif(71271), eyeHeight, Gameplay.ConstantTable.nif(71275));
        }


        public void ServerSetPos(Vector3 pos, Quaternion rot, int vehicleNpcId)
        {
            // Stores the latest server-sent transform and vehicle id in fields, then applies the
            // same values locally through SetPos.
            serverPosition = pos;
            serverRotation = rot;
            serverVehicleId = vehicleNpcId;

            SetPos(pos, rot, vehicleNpcId);
        }

        public void SetPos(Vector3 pos, Quaternion rot, int vehicleNpcId)
        {
            //非网游，不考虑载具情况
            Transform trans = null;
            if (trans != null)
            {
                pos = trans.TransformPoint(pos);
                rot = Quaternion.Euler(trans.TransformDirection(rot.eulerAngles));
            }

            RaycastHit rh;
            // Casts downward from the given point for at most Height against a table layer mask,
            // and snaps the position to any ground it hits, so ground must lie below the point
            // within that distance.
            if (Physics.Raycast(pos, Vector3.down, out rh, Height, Gameplay.ConstantTable.ayn(71279)))
            {
                pos = rh.point;
            }

            // vote starts from one table flag and is replaced by another as soon as any other Pawn
            // stands within a squared-distance threshold of the target point; the threshold is
            // compared with sqrMagnitude, so it is a squared length.
            bool vote = (Gameplay.ConstantTable.ayn(71283) != 0);
            foreach (Actor actor in GameLevel.GetActorList().Values)
            {
                if (actor is Pawn)
                {
                    if (actor != this)
                    {
                        if ((actor.transform.position - pos).sqrMagnitude <= Gameplay.ConstantTable.nif(71287))
                        {
                            vote = (Gameplay.ConstantTable.ayn(71291) != 0);
                            break;
                        }
                    }
                }
            }

            // When vote ends true, the spawn point is lifted by Height plus a table margin.
            if (vote)
            {
                pos += Vector3.up * (Height + Gameplay.ConstantTable.nif(71295));
            }

            Position = pos;
            Rotation = rot;


            if (Motor != null)
            {
                // Motor input is cleared so the single motor update below resolves the new
                // position without carrying over the previous movement.
                Motor.inputMoveDirection = Vector3.zero;
                Position += Vector3.up * Gameplay.ConstantTable.nif(71299);
                // One motor step with a table time value lets the CharacterController settle the
                // pawn at the new spot right away.
                Motor.UpdateFunction(Gameplay.ConstantTable.nif(71303));
            }
        }

        public override void FaceRotation(Vector3 eulerAngles, bool isLimitPitch)
        {
            // With the pitch limit on, the transform's pitch is replaced by a table value while
            // yaw and roll are kept; the pitch is then held separately in moveParam.Pitch.
            if (isLimitPitch)
            {
                Transform.localEulerAngles = new Vector3(Gameplay.ConstantTable.nif(71307), eulerAngles.y, eulerAngles.z);
            }
            else
            {
                Transform.localEulerAngles = eulerAngles;
            }

            // Only first-person view stores the requested pitch; other views reset it to a table
            // value. GetViewDirection adds moveParam.Pitch back when it builds the aim.
            if (FirstView)
            {
                moveParam.Pitch = eulerAngles.x;
            }
            else
            {
                moveParam.Pitch = Gameplay.ConstantTable.nif(71311);
            }
        }

        public override Vector3 GetPunchViewAngle()
        {
            return base.GetPunchViewAngle() + punchAngleOffset;
        }

        protected void UpdateCapsuleHeight()
        {
            // A moveState equal to this table value gets a capsule scaled by a table factor, for
            // example Height times f; other states use the full Height. In both cases center.y is
            // set to a table fraction of the new height, so the center follows the height change.
            if ((int)moveParam.moveState == Gameplay.ConstantTable.ayn(71315))
            {
                CharacterBody.height = Height * Gameplay.ConstantTable.nif(71319);
                CharacterBody.center = new Vector3(CharacterBody.center.x, CharacterBody.height * Gameplay.ConstantTable.nif(71323), CharacterBody.center.z);
            }
            else
            {
                CharacterBody.height = Height;
                CharacterBody.center = new Vector3(CharacterBody.center.x, CharacterBody.height * Gameplay.ConstantTable.nif(71327), CharacterBody.center.z);
            }
        }

        protected void FollowRagdollWhenDead()
        {
            if (!Dead)
            {
                return;
            }

            if (ragdollObject != null)
            {
                // Position copies a chosen ragdoll rigidbody only when the list holds more than a
                // table count of bodies, so an empty or short list leaves Position unchanged.
                if (ragdollRigidbodies.Count > Gameplay.ConstantTable.ayn(71331))
                {
                    Position = ragdollRigidbodies[Gameplay.ConstantTable.ayn(71335)].transform.position;
                }
            }
        }

        protected void UpdateMovement()
        {
            // Friction runs first: it zeroes the vertical parts, decays velocityCache when no
            // acceleration was set this frame, and clears acceleration for the next frame.
            ApplyFriction();

            Vector3 last_pos = Position;

            // The motor moves the controller using the cached velocity as its input direction.
            MotorComponent.inputMoveDirection = velocityCache;

            IsMoving = velocityCache.sqrMagnitude > Gameplay.ConstantTable.nif(71339);

            MotorComponent.UpdateFunction(Gameplay.TimeSource.GetDeltaTime((Gameplay.ConstantTable.ayn(71343) != 0)));


            if (Dead)
            {
                velocityCache = Vector3.zero;
            }
            else
            {
                // Velocity is re-measured from the distance actually moved, so a wall that stopped
                // the motor also shortens the stored velocity: moving 0.5 units in 0.1 s gives 5
                // units/s. The delta-time guard avoids dividing by a zero frame time.
                float used_time = Gameplay.TimeSource.GetDeltaTime((Gameplay.ConstantTable.ayn(71347) != 0));
                if (used_time > Gameplay.ConstantTable.nif(71351))
                {
                    velocityCache = (Position - last_pos) / used_time;
                }
                else
                {
                    velocityCache = Vector3.zero;
                }

                velocityCache.y = Gameplay.ConstantTable.nif(71355);
            }

            if (MotorComponent != null)
            {
                if (!Dead)
                {
                    // Knock-back is active while knockStartTime is above a table threshold and the
                    // current time lies within knockDuration of it.
                    if (knockStartTime > Gameplay.ConstantTable.nif(71359))
                    {
                        if (Time.time <= (knockStartTime + knockDuration))
                        {

                            float used_time = Time.time - knockStartTime;
                            Vector3 delta = Position;
                            // The horizontal position advances by knockVelocity for one frame of
                            // delta time.
                            delta += knockVelocity * Gameplay.TimeSource.GetDeltaTime(Gameplay.ConstantTable.ayn(71363) != 0);

                            // The curve sets an absolute height for the elapsed seconds rather
                            // than an offset, and Move is then given the difference from the
                            // current position.
                            delta = new Vector3(delta.x, knockHeightCurve.Evaluate(used_time), delta.z);

                            CharacterBody.Move(delta - Position);
                        }
                        else
                        {
                            // Once the duration has passed, the start time is reset to a table
                            // value, which ends the knock until it is set again.
                            knockStartTime = Gameplay.ConstantTable.nif(71367);
                        }
                    }
                }
            }
            // Both branches play the same camera animation name; only the table flag and number
            // passed with it depend on whether the measured squared speed is above a threshold.
            if (velocityCache.sqrMagnitude > Gameplay.ConstantTable.nif(71371))
            {
                Cameras.PlayMainCameraAnim(Gameplay.StringTable.ays(45112), Gameplay.ConstantTable.ayn(71375) != 0, Gameplay.ConstantTable.ayn(71379));
            }
            else
            {
                Cameras.PlayMainCameraAnim(Gameplay.StringTable.ays(45112), Gameplay.ConstantTable.ayn(71383) != 0, Gameplay.ConstantTable.ayn(71387));
            }
        }

        public override void SetVelocity(Vector3 vel)
        {
            // Unlike the Acceleration setter, this also writes while Dead; the next ApplyFriction
            // then zeroes it if the pawn is dead.
            velocityCache = vel;
        }

        private void ApplyFriction()
        {
            velocityCache.y = Gameplay.ConstantTable.nif(71391);

            acceleration.y = Gameplay.ConstantTable.nif(71395);

            GetMoveSpeed();

            float used_time = Gameplay.TimeSource.GetDeltaTime((Gameplay.ConstantTable.ayn(71399) != 0));

            // Decay happens only on frames with no acceleration: v becomes v*(1 - k*dt*friction),
            // so with k*dt*friction at 0.1 a speed of 10 drops to 9.
            if (acceleration == Vector3.zero) //无加速度
            {
                Vector3 last_vel = velocityCache;

                velocityCache = velocityCache - Gameplay.ConstantTable.nif(71403) * velocityCache * used_time * friction;

                // The dot product of the new and previous velocity is compared with a threshold,
                // so a step large enough to reverse direction is snapped to zero instead of
                // oscillating; very small speeds are zeroed as well.
                if (Vector3.Dot(velocityCache, last_vel) < Gameplay.ConstantTable.nif(71407) || velocityCache.sqrMagnitude < Gameplay.ConstantTable.nif(71411))
                {
                    velocityCache = Vector3.zero;
                }

            }
            // Acceleration counts as input for one frame only, so callers must set Acceleration
            // every frame to keep pushing.
            acceleration = Vector3.zero;

            if (Dead)
            {
                velocityCache = Vector3.zero;
            }
        }

        public override Vector3 GetViewDirection(Vector3 inPunchAngle)
        {
            // The pawn's own transform is rotated for a moment by pitch, punch and
            // punchAngleOffset so its forward vector can be read; the restore below is needed
            // because this transform is the pawn's real orientation.
            Vector3 restore_euler = transform.localEulerAngles;

            transform.localEulerAngles += new Vector3(moveParam.Pitch, Gameplay.ConstantTable.nif(71415), Gameplay.ConstantTable.nif(71419)) + inPunchAngle + punchAngleOffset;

            Vector3 result = transform.forward;

            transform.localEulerAngles = restore_euler;

            return result;
        }

        public override Vector3 LimitCameraView(Vector3 eulerAngles)
        {
            // Two bands are clamped: angles above one table threshold but below maxPitch are
            // raised to maxPitch, and angles at or below another threshold but above minPitch are
            // lowered to minPitch. Angles outside both bands pass through unchanged, and roll is
            // always replaced by a table value.
            if (eulerAngles.x > Gameplay.ConstantTable.nif(71423) && eulerAngles.x < maxPitch)
            {
                eulerAngles.x = maxPitch;
            }
            else
                if (eulerAngles.x <= Gameplay.ConstantTable.nif(71427) && eulerAngles.x > minPitch)
                {
                    eulerAngles.x = minPitch;
                }
            eulerAngles.z = Gameplay.ConstantTable.nif(71431);

            return eulerAngles;
        }

        public void EnableCollider(bool enable)
        {
            // Disabling moves only this GameObject to a table layer; enabling returns it to the
            // default layer through SetDefaultLayer, not to savedLayer.
            if (!enable)
            {
                this.gameObject.layer = Gameplay.ConstantTable.ayn(71435);
            }
            else
            {
                SetDefaultLayer();
            }
        }

        public override bool IsGodMode() { return IsSuper; }

        /// <summary>
        /// Passes a fixed table flag, so it always drives EnableCollider the same way.
        /// </summary>
        protected void RefreshCollider() { EnableCollider(Gameplay.ConstantTable.ayn(71439) != 0); }

        public void OnLand()
        {
            // Landing resets the physics state and clears the jump and airborne flags along with
            // the motor's jump input; Motor must already be set by Initialize.
            MoveParam.phyState = (PhysicsState)(byte)Gameplay.ConstantTable.ayn(71443);

            isJumping = Gameplay.ConstantTable.ayn(71447) != 0;
            isAirborne = Gameplay.ConstantTable.ayn(71451) != 0;
            Motor.inputJump = Gameplay.ConstantTable.ayn(71455) != 0;
        }

        void SetAirborneState()
        {
            MoveParam.phyState = (PhysicsState)(byte)Gameplay.ConstantTable.ayn(71459);
        }

        void SetFallingState()
        {
            MoveParam.phyState = (PhysicsState)(byte)Gameplay.ConstantTable.ayn(71463);
        }

        public void PlayBroken(bool isStop)
        {

        }


        protected override void CreateRagdollObject()
        {
            // With no active body shape no ragdoll is built, but Visible is still set below.
            if (BodyShapes.UseBodyShape != null)
            {
                ragdollObject = BodyShapes.UseBodyShape.CreateRagdollObject();


                EngineUtil.ChangeLayer(ragdollObject, Gameplay.ConstantTable.ayn(71467));

                // Takes the first rigidbody in list order whose name matches either of two
                // string-table names as the spine bone that GetEyePosition uses.
                foreach (Rigidbody rigid_body in ragdollRigidbodies)
                {
                    if (rigid_body.name == Gameplay.StringTable.ays(46049))
                    {
                        spineBone = rigid_body.transform;
                        break;
                    }
                    if (rigid_body.name == Gameplay.StringTable.ays(30803))
                    {
                        spineBone = rigid_body.transform;
                        break;
                    }
                }
            }
            Visible = (Gameplay.ConstantTable.ayn(71471) != 0);
        }

        public bool IsMainChar()
        {
            // Compares against the global controller's pawn, so exactly the locally controlled
            // pawn answers true.
            return PlayerController.TheController.MyPawn == this;
        }

        public override bool FirstView
        {
            get { return IsFirstView; }
            set
            {
                bool vol = (IsFirstView == value);
                // The setter returns early depending on whether the new value equals the old one,
                // matched against a table flag; otherwise it stores the view mode, derives Visible
                // from it and refreshes the weapon's visibility.
                if ((vol ? 1 : 0) != Gameplay.ConstantTable.ayn(71475))
                {
                    return;
                }
                IsFirstView = value;
                Visible = (IsFirstView ? 1 : 0) == Gameplay.ConstantTable.ayn(71479);
                if (weapon != null)
                {
                    weapon.RefreshVisibility();
                }
            }
        }

        public delegate void OnPlayerRespawn();


        /// <summary>
        /// Raised at the very end of ResetAfterRespawn, after view, visibility and weapon state
        /// have been reset.
        /// </summary>
        public event OnPlayerRespawn eventRespawn;
        /// <summary>
        /// Plain wrapper over isSuper; IsGodMode reports the same flag, and DelaySetSupper writes
        /// it now or later.
        /// </summary>
        public bool IsSuper
        {
            get
            {
                return isSuper;
            }
            set
            {
                isSuper = value;
            }
        }

        public float LandBob
        {
            get
            {
                return LandBobAmount;
            }
        }

        public bool Freeze
        {
            get { return isFrozen; }
            set { isFrozen = value; }
        }

        public override AnimEventHandler GetAnimEventHandler()
        {
            // Returns null while no body shape is active, so each caller checks before use.
            if (BodyShapes.UseBodyShape == null)
            {
                return null;
            }

            return BodyShapes.UseBodyShape.GetAnimEventHandler();
        }

        public void PlayHOTSound(bool on)
        {
            var eventHandler = GetAnimEventHandler();
            if (eventHandler != null)
            {
                if (on)
                {
                    eventHandler.PlayPlayerSound(SoundType.HOT);
                }
                else
                {
                    // The stop path calls Stop directly on whatever GetAudio returns for the HOT
                    // sound.
                    var audioSource = eventHandler.GetAudio(SoundType.HOT);
                    audioSource.Stop();
                }
            }
        }

        public void PlayDyingSound(bool on)
        {
            var eventHandler = GetAnimEventHandler();
            if (eventHandler != null)
            {
                if (on)
                {
                    eventHandler.PlayPlayerSound(SoundType.Dying);
                }
                else
                {
                    var audioSource = eventHandler.GetAudio(SoundType.Dying);
                    audioSource.Stop();
                }
            }
        }

        public override Transform[] WeaponBones
        {
            get
            {
                // This and the three properties below forward to the active body shape and return
                // null while none is set.
                if (BodyShapes.UseBodyShape == null)
                {
                    return null;
                }

                return BodyShapes.UseBodyShape.WeaponBones;
            }
        }

        public override Transform WeaponBoneBack
        {
            get
            {
                if (BodyShapes.UseBodyShape == null)
                {
                    return null;
                }

                return BodyShapes.UseBodyShape.WeaponBoneBack;
            }
        }

        public override Transform NamePosition
        {
            get
            {
                if (BodyShapes.UseBodyShape == null)
                {
                    return null;
                }

                return BodyShapes.UseBodyShape.NamePositionBone;
            }
        }

        public override List<KeyValuePair<HitBoxPos, Collider>> HitBoxes
        {
            get
            {
                if (BodyShapes.UseBodyShape == null)
                {
                    return null;
                }

                return BodyShapes.UseBodyShape.HitBoxes;
            }
        }

        protected void ReloadBodyShape()
        {
            // Requests the shape named by pawnProperty.BodyShapeId; OnBodyShapeDownloadFinish is
            // the callback that follows.
            BodyShapes.ChangeBodyShape(pawnProperty.BodyShapeId);
        }

        public bool CanPickupScenePickup
        {
            get { return canPickupScenePickup; }
            set { canPickupScenePickup = value; }
        }

        /// <summary>
        /// 当前玩家身上的武器
        /// </summary>
        protected List<Weapon> WeaponList;

        public List<Weapon> CarryWeapons
        {
            // Returns the list object itself, so callers who add or remove weapons change
            // WeaponList directly.
            get { return WeaponList; }
        }

        protected PropsContainer PropStore;

        public PropsContainer CarryProps
        {
            get { return PropStore; }
        }

        public override Vector3 CenterPosition
        {
            get
            {
                // Uses the GameObject's transform position raised by Height divided by a table
                // value.
                return this.transform.position + Vector3.up * Height / Gameplay.ConstantTable.nif(71239);
            }
        }

        //是否超级身体
        protected bool isSuper;

        //冻结（HOT用）
        protected bool isFrozen;

        /// <summary>
        /// 切换 BODYSHAPE会触发
        /// </summary>
        /// <param name="handler"></param>
        public void OnBodyShapeDownloadFinish(AnimEventHandler handler)
        {
            // Guards against a callback arriving after the pawn was destroyed, using Unity's null
            // comparison.
            if (this == null || gameObject == null)
                return;

            IsBodyShapeChanged = Gameplay.ConstantTable.ayn(71499) != 0;
            // Re-applies visibility and raycast settings to the new shape before the layer is
            // changed and the load event is sent.
            OnChangeBodyShape();
            EngineUtil.ChangeLayer(this.gameObject, Gameplay.ConstantTable.ayn(71503));

            if (handler != null)
            {
                handler.PlayPlayerSound(SoundType.Apperance);
            }

            EventCenter eventCenter = Gameplay.GameFlow.GetEventCenter();
            // The event arguments array has a table-sized length and holds the pawn's Cid at a
            // table index.
            object[] args = new object[Gameplay.ConstantTable.ayn(71511)];
            args[Gameplay.ConstantTable.ayn(71515)] = UseProperty.Cid;
            eventCenter.Trigger<OnPlayerLoadFinish>(args);

        }

        public bool Visible
        {
            get { return isVisible; }
            set
            {
                // Every write is pushed to the renderers, even when the value is unchanged.
                isVisible = value;
                SetRenderersVisible(isVisible);
            }
        }


        public void OnAppLoadFinish()
        {
            if (this == null)
            {
                return;
            }

            // The main character in first person gets Visible set from a table flag; for other
            // pawns, renderers are changed only when Visible is false, and isVisible is left as it
            // was.
            if (IsMainChar() && FirstView)
            {
                Visible = Gameplay.ConstantTable.ayn(71519) != 0;
            }
            else
            {
                if (!Visible) {
                    SetRenderersVisible(Gameplay.ConstantTable.ayn(71523) != 0);
                }
            }
            OnChangeBodyShape();
        }

        public void AnimFinish()
        {
            // Creates the entity that Destroy later notifies of the death.
            playerEntity = new Gameplay.Entity2();

            playerEntity.Init(this, null, Gameplay.ItemKind.Kind00);
        }




        protected override void SetRenderersVisible(bool visible)
        {
            if (visible)
            {
                BodyShapes.ShowObj(visible);
            }
            else
            {
                BodyShapes.ShowObj(visible);
            }
            // Hiding a living pawn never touches raycast settings; showing a pawn, or hiding a
            // dead one, passes IgnoreRaycast a flag derived from the visible value.
            if (!(visible == false && !Dead))
            {
                IgnoreRaycast((visible ? 1 : 0) == Gameplay.ConstantTable.ayn(71527));
            }
        }

        public void OnChangeBodyShape()
        {
            SetRenderersVisible(Visible);

            // Body-shape colliders ignore raycasts exactly when this GameObject sits on a
            // particular table layer.
            BodyShapes.IgnoreRaycast(Gameplay.ConstantTable.ayn(71531) == Transform.gameObject.layer);
        }


        /// <summary>
        /// 游戏开始就产生角色信息，装备，所带武器
        /// </summary>
        public Weapon SpawnWeapon(ItemWeapon itemWeapon)
        {
            // Instigator and origin Cid are set before LoadConfig, and the weapon is kept in
            // WeaponList so revives can refill its bullets.
            Weapon newWeapon = WeaponBase.CreateWeapon(itemWeapon, this);
            newWeapon.Instigator = this;
            newWeapon.OriginCID = this.UseProperty.Cid;
            newWeapon.LoadConfig();

            WeaponList.Add(newWeapon);

            return newWeapon;
        }

        public void Respawn(RespawnReason reason)
        {

            // Only ReviveNow changes RespawnState; Dead is then set from a table flag for every
            // reason.
            if (reason == RespawnReason.ReviveNow)
            {
                RespawnState = Gameplay.ConstantTable.ayn(71535);
            }

            Dead = (0 != Gameplay.ConstantTable.ayn(71539));

            {


                if (reason == RespawnReason.ReviveNow)
                {
                    this.SetHp(this.UseProperty.MaxHp);
                }
                else if (reason == RespawnReason.ActiveRevive)
                {
                    this.SetHp(this.UseProperty.MaxHp);

                    foreach (var weapon in WeaponList)
                    {
                        if (weapon != null)
                        {
                            if (!weapon.IsDestroyed)
                            {
                                weapon.AddBullets(Gameplay.ConstantTable.nif(71547));
                            }
                        }
                    }

                    (this as Pawn).PickUpRage();
                }

                // Owner must be a PlayerController here, because the result of the as-cast is used
                // directly to re-possess its current pawn.
                PlayerController pc = Owner as PlayerController;
                pc.Possess(pc.MyPawn);

                ResetAfterRespawn();
            }
        }

        public void GameTargetRespawn()
        {
            {

                // Gives the same refill as ActiveRevive, but without changing the death flag,
                // re-possessing or running ResetAfterRespawn.
                this.SetHp(this.UseProperty.MaxHp);

                foreach (var weapon in WeaponList)
                {
                    if (weapon != null)
                    {
                        if (weapon.IsDestroyed == false)
                        {
                            weapon.AddBullets(Gameplay.ConstantTable.nif(71551));
                        }
                    }
                }

                (this as Pawn).PickUpRage();
            }
        }

        private void ResetAfterRespawn()
        {
            // Movement state, pitch, motor input and movement flags go back to table defaults, so
            // no input or posture from before death carries over.
            MoveParam.phyState = (PhysicsState)(byte)Gameplay.ConstantTable.ayn(71555);

            MoveParam.Pitch = Gameplay.ConstantTable.nif(71559);

            MoveParam.moveState = (CharMoveState)(byte)Gameplay.ConstantTable.ayn(71563);

            MotorComponent.inputMoveDirection = Vector3.zero;
            IsMoving = (Gameplay.ConstantTable.ayn(71567) != 0);

            DisableChangeWeapon = (Gameplay.ConstantTable.ayn(71571) != 0);

            EnableCollider(Gameplay.ConstantTable.ayn(71575) != 0);

            //阵亡尸体清除
            if (ragdollObject)
            {
                // Destroy is deferred to the end of the frame, so the field is nulled at once to
                // stop FollowRagdollWhenDead and GetEyePosition from using the corpse.
                GameObject.Destroy(ragdollObject);
                ragdollObject = null;
            }


            // The main character decides its view from the global controller's BehindView flag
            // compared with a table value; other pawns get a fixed table flag.
            IsFirstView = IsMainChar() ? ((PlayerController.TheController.BehindView ? 1 : 0) == Gameplay.ConstantTable.ayn(71579)) : Gameplay.ConstantTable.ayn(71583) != 0;


            var eventHandler = GetAnimEventHandler();
            if (eventHandler != null)
            {
                eventHandler.FirstView = IsFirstView;
            }

            // Visible is derived from the new view mode only after the animation handler has been
            // told of it.
            Visible = (IsFirstView ? 1 : 0) == Gameplay.ConstantTable.ayn(71587);

            if (weapon != null)
            {
                weapon.RefreshVisibility();
                weapon.ShowFirstAttachment((Gameplay.ConstantTable.ayn(71591) != 0));
            }

            if (Owner != null)
            {
                // The owner's pitch is replaced by a table value while its yaw and roll are kept.
                Owner.transform.localEulerAngles = new Vector3(Gameplay.ConstantTable.nif(71595), Owner.transform.localEulerAngles.y, Owner.transform.localEulerAngles.z);
            }


            if (eventRespawn != null)
            {
                eventRespawn();
            }
        }

        public override void AddHp(int deltaHp)
        {
            // The event fires only when HP was below the maximum before this change, per the
            // existing comment on clearing pre-deducted HP.
            if (Gameplay.SecureFloat.LessThan(DynProperty.CurHp, Gameplay.SecureFloat.Create(MaxHealth)))
            {
                //沒滿之前開始補血，表示補滿一次需要蹲在補血區後幾秒後滿血，所以預扣的血先清掉
                Gameplay.GameFlow.GetEventCenter().Trigger<OnMainCharAddHp>(new object[Gameplay.ConstantTable.ayn(71599)]);
            }

            DynProperty.CurHp = Gameplay.SecureFloat.Create(Gameplay.SecureFloat.GetValue(DynProperty.CurHp) + deltaHp);
            // The sum is clamped between a table minimum and MaxHealth: with MaxHealth 100, HP 90
            // and a delta of 20, the event fires, 110 clamps to 100 and the armor's add-HP effect
            // is cleared. Negative deltas go through the same clamp.
            DynProperty.CurHp = Gameplay.SecureFloat.Create(Mathf.Clamp(Gameplay.SecureFloat.GetValue(DynProperty.CurHp), Gameplay.ConstantTable.nif(71603), MaxHealth));
            if (Gameplay.SecureFloat.GetValue(DynProperty.CurHp) >= MaxHealth)
            {
                ArmorEffects.ClearAddHp();
            }
        }

        public void SetHp(float hp)
        {
            // Same clamp as AddHp, but it neither fires the add-HP event nor clears armor effects.
            DynProperty.CurHp = Gameplay.SecureFloat.Create(hp);
            DynProperty.CurHp = Gameplay.SecureFloat.Create(Mathf.Clamp(Gameplay.SecureFloat.GetValue(DynProperty.CurHp), Gameplay.ConstantTable.nif(71607), MaxHealth));
        }

        public override float GetEyeFOV()
        {
            // The pre-crossed state overrides everything with a table FOV; next comes the weapon's
            // main fire mode default, and a table value is the final fallback.
            if (GamePlay.Instance.isPreCrossed) return Gameplay.ConstantTable.nif(71615);

            if (weapon != null)
            {
                if (weapon.MainFireMode != null)
                {
                    return weapon.MainFireMode.GetDefaultFov();
                }
            }
            return Gameplay.ConstantTable.nif(71619);
        }
        #region ugly code
        /// <summary>
        /// Written by IgnoreRaycast when ignoring starts and read back to restore the colliders'
        /// layer.
        /// </summary>
        protected int savedLayer;
        private Transform spineBone;
        protected bool IsMoving;
        private float unusedTimer;
        private Transform unusedBone;
        private Weapon unusedWeapon;
        private bool unusedFlag;
        /// <summary>
        /// Knock-back state read by UpdateMovement: start time, length in seconds, the curve giving
        /// absolute height over elapsed time, and the horizontal velocity.
        /// </summary>
        private float knockStartTime;
        private float knockDuration;
        private AnimationCurve knockHeightCurve;
        private Vector3 knockVelocity;
        /// <summary>
        /// Scales the velocity decay in ApplyFriction; larger values stop the pawn sooner.
        /// </summary>
        public float friction;
        public float accelRate;
        /// <summary>
        /// Added both in GetPunchViewAngle and in GetViewDirection.
        /// </summary>
        private Vector3 punchAngleOffset;
        private Vector3 tuningOffset;
        private float tuningValueA;
        private float tuningValueB;
        private bool isJumping;
        private bool isAirborne;
        protected float LandBobAmount;
        protected float BaseSpeed;
        private float unusedValue;
        private AnimationCurve unusedCurve;
        protected ArmorEffectAssist ArmorEffects;
        private GameObject unusedObject;
        private string cachedName;
        private float unusedDuration;
        private Vector3 cachedOffset;
        /// <summary>
        /// Last transform and vehicle id received through ServerSetPos.
        /// </summary>
        private Vector3 serverPosition;
        private Quaternion serverRotation;
        private int serverVehicleId;
        protected int RespawnState;
        private bool canPickupScenePickup;
        /// <summary>
        /// Created in the constructor, initialised in Initialize, updated every frame and destroyed
        /// in Destroy; the bone, hit-box and animation-handler properties all read through it.
        /// </summary>
        protected PawnBodyShapeContainer BodyShapes;
        protected bool IsFirstView;
        protected bool IsHidden;
        protected bool IsDying;
        protected bool IsBodyShapeChanged;
        private bool isVisible;
        #endregion
    }
}
