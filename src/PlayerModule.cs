/*
 * Drives the local player's entity. It wires input responders, the camera and aiming helpers to
 * the entity, and turns look and move input into the entity's view and move state. It also
 * switches control between walking, a mounted turret and a last-shot projectile. Awake builds the
 * helpers and calls SetupControl, OnEntityInit registers the module as GameGlobals.Player and adds
 * the aiming components, Update runs each frame, and OnEntityDestroy undoes the registration.
 * opState records the active mode and gates pitch recovery, turret exit and object use. Turret
 * entry goes through a screen fade whose halfway callback does the switch, and ExitTurret restores
 * the saved pose.
 */
using UnityEngine;
using Gameplay;
using System.Collections.Generic;
using GameBase;

public class PlayerModule : ObNPMemberBase, IInputProcessor
{
    /// <summary>
    /// Current control mode. It is written only through SetOpState and read through PlyOpState.
    /// </summary>
    private PhaseKind opState;
    public InputResponder InputResponser;

    /// <summary>
    /// View euler angles at the end of the previous RecoverPitch call in Normal mode, used to tell
    /// whether the player has moved the view since then.
    /// </summary>
    private UnityEngine.Vector3 lastViewAngles = UnityEngine.Vector3.zero;
    /// <summary>
    /// How long the view has stayed still. It is reset to a table value on view movement or outside
    /// Normal mode.
    /// </summary>
    private float pitchRecoverTimer;
    /// <summary>
    /// Time at which OnTick may next run.
    /// </summary>
    private float nextTickTime;

    /// <summary>
    /// Weapon and prefab path of the utility being loaded. A non-null utilPrefabPath marks a load
    /// in progress and blocks further UseUtil calls until OnUtilResourcesLoaded clears it.
    /// </summary>
    private WeaponBase utilWeapon;
    private string utilPrefabPath;

    MoveController movement;

    /// <summary>
    /// The mounted turret's controller, or null when not mounted. ExitTurret uses null as its guard
    /// and clears the field last.
    /// </summary>
    private TurretControlBase currentTurret;
    /// <summary>
    /// World position and rotation captured in OnScreenHalf just before the entity is parented to
    /// the turret; ExitTurret restores them.
    /// </summary>
    private UnityEngine.Vector3 turretExitPosition;
    private UnityEngine.Quaternion turretExitRotation;

    private AimController aimController;

    /// <summary>
    /// Added to the weapon control's GameObject in OnEntityInit and destroyed in OnEntityDestroy.
    /// They are null before OnEntityInit, which is why Update and viewProcess check them.
    /// </summary>
    private AutoAiming autoAiming;
    private AimingAdjust aimingAdjust;

    public Entity2 Entity { get { return entity; } private set { entity = value; } }
    private Entity2 entity;
    public PhaseKind PlyOpState { get { return opState; } }

    /// <summary>
    /// Read from the constant table on every access rather than stored.
    /// </summary>
    public bool IsActive { get { return ConstantTable.GetInt(43166) != 0; } }

    /// <summary>
    /// Order matters here. InputResponser must exist before SetupControl, which makes this module
    /// its processor and subscribes OnBehaviour to the entity's behaviour event.
    /// </summary>
    public void Awake(Entity2 owner)
    {
        Entity = owner;

        movement = new MoveController();
        movement.Init(Entity);

        // The responder gets GetPlayerTransform as a callback, so it reads the entity's cached
        // transform each time it needs it.
        InputResponser = new InputResponder(GetPlayerTransform);
        InputResponser.RegisterInputSource();

        aimController = new AimController();
        aimController.Init(this);

        SetupControl();
    }

    private void SetOpState(PhaseKind state)
    {
        opState = state;
    }

    /// <summary>
    /// Unity reports eulerAngles.x as a non-negative angle. A pitch at or above one table value is
    /// shifted down by another, then clamped between two table bounds. Roll is overwritten with a
    /// table value before the angles go back into the view rotation.
    /// </summary>
    private void ClampViewPitch()
    {
        var angle = Entity.Behavior.ViewState.Rotation.eulerAngles;

        if (angle.x >= ConstantTable.GetFloat(42850))
            angle.x -= ConstantTable.GetFloat(42854);

        if (angle.x < ConstantTable.GetFloat(42858))
            angle.x = ConstantTable.GetFloat(42862);
        else if (angle.x > ConstantTable.GetFloat(42866))
            angle.x = ConstantTable.GetFloat(42870);

        angle.z = ConstantTable.GetFloat(42874);
        // Rotation is a field, so this writes the stored view rotation in place.
        Entity.Behavior.ViewState.Rotation.eulerAngles = angle;
    }

    public void ctrlacti()
    {
    }

    public bool ctrlPreDeac()
    {
        return ConstantTable.GetInt(42878) != 0;
    }

    public void ctrlDeact()
    {
    }

    /// <summary>
    /// Disabling removes the fire responder so fire input stops reaching the player. Each branch
    /// also sets the weapon's DisabledAttack from its own table value.
    /// </summary>
    public void DisableAttack(bool disable)
    {
        if (disable)
        {
            InputResponser.UnregisterFireResponder();

            Entity.WeaponControl().DisabledAttack = ConstantTable.GetInt(42882) != 0;
        }
        else
        {
            Entity.WeaponControl().DisabledAttack = ConstantTable.GetInt(42886) != 0;

            InputResponser.RegisterFireResponder();
        }
    }

    /// <summary>
    /// Besides the entity's own flag, disabling unregisters move input and zeroes the requested
    /// velocity, so the entity does not keep walking on the last input it received.
    /// </summary>
    public void DisableMove(bool disable)
    {
        Entity.DisableMove(disable);
        if (disable)
        {
            InputResponser.UnregisterMovementResponder();

            Entity.Behavior.ViewState.MoveVelocity = UnityEngine.Vector3.zero;
            Entity.Behavior.ViewState.MoveSpeed = ConstantTable.GetFloat(42890);
        }
        else
        {
            InputResponser.RegisterMovementResponder();
        }
    }

    public void DisableView(bool disable)
    {
        if (disable)
        {
            InputResponser.UnregisterViewResponder();
        }
        else
        {
            InputResponser.RegisterViewResponder();
        }
    }

    public bool beginFire()
    {
        return ConstantTable.GetInt(42894) != 0;
    }

    public bool endFire()
    {
        return ConstantTable.GetInt(42898) != 0;
    }

    /// <summary>
    /// Subscribed in SetupControl. NonTriggerEvent behaviours are ignored. A DamageEvent or an
    /// ExitTriggerEvent forces the player off the turret, but only while mounted and only if that
    /// turret allows leaving.
    /// </summary>
    private void OnBehaviour(EntityBehaviour behaviour)
    {
        if (!(behaviour is NonTriggerEvent))
        {
            if (behaviour is DamageEvent)
            {
                if (PlyOpState == PhaseKind.InTurret)
                    if (currentTurret.IsCanLeave)
                    {
                        ExitTurret();
                    }
            }
            else if (behaviour is ExitTriggerEvent)
            {
                if (PlyOpState == PhaseKind.InTurret)
                    if (currentTurret.IsCanLeave)
                    {
                        ExitTurret();
                    }
            }
        }
    }

    public bool CanExit()
    {
        return ConstantTable.GetInt(42902) != 0;
    }

    /// <summary>
    /// Leaves the scope view. Mode and camera go back to the turret if one is mounted, otherwise to
    /// Normal mode and the entity. The aiming FOV is then reset from the eye FOV with two table
    /// values.
    /// </summary>
    public void ExitScope()
    {
        DisableAttack(ConstantTable.GetInt(42906) != 0);

        if (currentTurret != null)
        {
            SetOpState(PhaseKind.InTurret);

            CameraController.Instance.SetTargetBehaviour(currentTurret.Camera);
        }
        else
        {
            SetOpState(PhaseKind.Normal);

            CameraController.Instance.SetTargetBehaviour(this.Entity);
        }

        var eyeFov = GameBase.PlayerController.TheController.Viewer.GetEyeFOV();
        CameraController.Instance.SetAimingFOV(eyeFov, ConstantTable.GetFloat(42910), ConstantTable.GetFloat(42914));
    }

    /// <summary>
    /// Undoes OnScreenHalf: unparents the entity, puts it back at the world pose saved on entry,
    /// and restores mode, attack, gravity, the stop flag, camera and FOV. currentTurret is cleared
    /// last, so a second call stops at the null check.
    /// </summary>
    public void ExitTurret()
    {
        if (currentTurret == null)
            return;

        var weapon = currentTurret;

        // Unparenting comes before the position write, so the saved world position is not applied
        // as an offset under the turret.
        Entity.SetParent(null);
        Entity.CachedTransform.position = turretExitPosition;

        // The saved transform rotation goes back into the view rotation, not into the transform.
        Entity.Behavior.ViewState.Rotation = turretExitRotation;
        SetOpState(PhaseKind.Normal);

        bool oldDisabled = ConstantTable.GetInt(42918) != 0;

        Entity.SetAttackDisabled(ConstantTable.GetInt(42922) != 0);
        Entity.Behavior.EnableGravity = ConstantTable.GetInt(42926) != 0;
        Entity.Behavior.Stop = ConstantTable.GetInt(42930) != 0;

        CameraController.Instance.SetTargetBehaviour(this.Entity);

        // The turret controller is removed from input only while it reports itself active.
        if (weapon.IsActive)
        {
            InputResponser.RemoveProcessor(weapon);
        }

        var eyeFov = GameBase.PlayerController.TheController.Viewer.GetEyeFOV();
        CameraController.Instance.SetAimingFOV(eyeFov, ConstantTable.GetFloat(42934), ConstantTable.GetFloat(42938));

        InputResponser.AdjustWeaponView(ConstantTable.GetInt(42942) != 0, oldDisabled);

        BehaviourLocator<FireBtnWindow, UISystem.FireBtnBhvr>.GetInstance().ExitTurretMode();

        currentTurret = null;
    }

    /// <summary>
    /// Forwards to the input handler's OnEnterTurret. Null or disabled turrets are ignored.
    /// </summary>
    public void EnterTurret(InteractiveTurret turret)
    {
        if (turret == null)
            return;

        if (turret.IsEnable == false)
            return;

        InputResponser.GetInputHandler().OnEnterTurret.Invoke(turret);
    }

    /// <summary>
    /// Undoes OnEntityInit and SetupControl. The handler removal builds a new delegate, which still
    /// removes the earlier subscription because delegates with the same target and method compare
    /// equal. It has to run before GameGlobals.Player is cleared, since it reads that field.
    /// </summary>
    public void OnEntityDestroy()
    {
        InputResponser.UnregisterInputSource();
        InputResponser = null;

        GameGlobals.Player.Entity.Behavior.BehaviourHandler -= new EntityState.BehavProcessor(OnBehaviour);
        GameGlobals.Session.Dispose();
        GameGlobals.Session = null;
        GameGlobals.Player = null;

        CameraController.Instance.SetTargetBehaviour((Entity2)null);

        if (movement != null)
        {
            movement.Dispose();
        }

        utilPrefabPath = null;

        // Destroy removes the aiming components added in OnEntityInit; the fields keep their
        // references.
        if (autoAiming != null)
        {
            UnityEngine.GameObject.Destroy(autoAiming);
        }
        if (aimingAdjust != null)
        {
            UnityEngine.GameObject.Destroy(aimingAdjust);
        }
    }

    /// <summary>
    /// Registers this module as GameGlobals.Player with a fresh session and points the camera at
    /// the entity. It then sets Normal mode and attaches the two aiming components to the weapon
    /// control, each using the player controller's transform as its camera.
    /// </summary>
    public void OnEntityInit()
    {
        GameGlobals.Player = this;
        GameGlobals.Session = new PlayerStatusHandler();
        GameGlobals.Session.Init();
        InputResponser.RegisterMovementResponder();
        InputResponser.SetInputEnabled(ConstantTable.GetInt(42946) != 0);

        CameraController.Instance.SetTargetBehaviour(Entity);

        // RotMdl may be absent; when it is, no rotation module is enabled.
        if (Entity.RotMdl != null)
        {
            Entity.RotMdl.SetEnabled(ConstantTable.GetInt(42950) != 0);
        }

        SetOpState(PhaseKind.Normal);

        GameBase.PlayerController controller = GameBase.PlayerController.TheController;

        autoAiming = Entity.WeaponControl().gameObject.AddComponent<AutoAiming>();
        autoAiming.CameraTranform = controller.transform;

        aimingAdjust = Entity.WeaponControl().gameObject.AddComponent<AimingAdjust>();
        aimingAdjust.CameraTranform = controller.transform;
    }

    /// <summary>
    /// Called from PlayerTriggerCheck. A collider on the table's turret layer leads to entry only
    /// if one of its parents holds an enabled InteractiveTurret. When that turret checks the angle,
    /// the player must also be looking within a table angle of it.
    /// </summary>
    public void OnTriggerEnter(UnityEngine.Collider hit)
    {
        if (hit.gameObject == null)
            return;

        if (hit.gameObject.layer == ConstantTable.GetInt(42954))
        {
            InteractiveTurret turret = EngineUtil.GetComponentInParent<InteractiveTurret>(hit.transform);
            if (turret != null)
            {
                if (turret.IsEnable)
                {
                    UnityEngine.Vector3 dir = turret.transform.position - Entity.GetPosition();
                    UnityEngine.Vector3 viewDir = Entity.GetViewDirection();
                    // dir takes the view direction's own y component, so the height gap to the
                    // turret does not count in the angle test.
                    dir.y = viewDir.y;

                    if (turret.IsCheckEnterAngle == false || UnityEngine.Vector3.Angle(dir, viewDir) < ConstantTable.GetFloat(42958))
                    {
                        InputResponser.GetInputHandler().OnEnterTurret.Invoke(turret);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only in Normal mode. A view change above a table threshold since the last call restarts
    /// the still timer. Once the timer passes a table delay and the pitch passes both table range
    /// tests, the pitch moves toward a table target. The step size is a table rate times a sine of
    /// the remaining gap times deltaTime.
    /// </summary>
    private void RecoverPitch(float deltaTime)
    {
        if (PlyOpState == PhaseKind.Normal)
        {
            UnityEngine.Vector3 dstA = lastViewAngles - Entity.Behavior.ViewState.Rotation.eulerAngles;
            if (dstA.sqrMagnitude > ConstantTable.GetFloat(42962))
            {
                pitchRecoverTimer = ConstantTable.GetFloat(42966);
            }
            else
            {
                pitchRecoverTimer += deltaTime;
                if (pitchRecoverTimer > ConstantTable.GetFloat(42970))
                {
                    float curPichA = Entity.Behavior.ViewState.Rotation.eulerAngles.x;

                    if (UnityEngine.Mathf.Abs(curPichA) > ConstantTable.GetFloat(42974))
                    {
                        if (curPichA < ConstantTable.GetFloat(42978))
                        {
                            // The target depends on which side of a table value the pitch lies.
                            // elapsed is the signed gap from the pitch to that target.
                            float elapsed = (curPichA <= ConstantTable.GetFloat(42982)) ? (ConstantTable.GetFloat(42986) - curPichA) : (ConstantTable.GetFloat(42990) - curPichA);

                            float abs = UnityEngine.Mathf.Abs(elapsed);

                            // Clamp01 caps the gap ratio at 1, so beyond the table gap the sine
                            // factor stops growing.
                            float sin = UnityEngine.Mathf.Sin(UnityEngine.Mathf.Clamp01(abs / ConstantTable.GetFloat(42994)) * ConstantTable.GetFloat(42998) * ConstantTable.GetFloat(43002));

                            // Min keeps the step from passing the target. For example, with a gap
                            // of 2 and a rate times sine times deltaTime of 5, the step is 2 and
                            // the pitch lands exactly on the target.
                            float change = UnityEngine.Mathf.Min(UnityEngine.Mathf.Abs(elapsed), ConstantTable.GetFloat(43006) * sin * deltaTime);

                            // sign restores the direction that was lost by taking absolute values.
                            float sign = elapsed >= ConstantTable.GetFloat(43010) ? ConstantTable.GetFloat(43014) : ConstantTable.GetFloat(43018);
                            elapsed = change * sign;

                            var newRot = Entity.Behavior.ViewState.Rotation.eulerAngles;
                            newRot.x = newRot.x + elapsed;
                            Entity.Behavior.ViewState.Rotation.eulerAngles = newRot;
                        }
                    }
                }
            }

            // Stored after any recovery step, so the recovery's own change becomes the baseline
            // the next frame compares against.
            lastViewAngles = Entity.Behavior.ViewState.Rotation.eulerAngles;
        }
        else
        {
            // Outside Normal mode the timer is held at its reset value, so the delay starts
            // counting only after returning to Normal.
            pitchRecoverTimer = ConstantTable.GetFloat(43022);
        }
    }

    private void OnTick()
    {
    }

    /// <summary>
    /// Called from Awake. It sets move and gravity values from the table, makes this module the
    /// input processor, starts the brain, subscribes OnBehaviour and sets the attack flag.
    /// </summary>
    private void SetupControl()
    {
        Entity.Behavior.EnableMove = ConstantTable.GetInt(43026) != 0;
        Entity.Behavior.Gravity = ConstantTable.GetFloat(43030);

        InputResponser.SetProcessor(this);

        Entity.EntityBrain.StartUp();

        Entity.Behavior.BehaviourHandler += new EntityState.BehavProcessor(this.OnBehaviour);

        Entity.WeaponControl().DisabledAttack = ConstantTable.GetInt(43034) != 0;
    }

    /// <summary>
    /// Hands input to the projectile and the camera to the projectile's camera behaviour, after
    /// disabling attack and entering the LastShot2 mode.
    /// </summary>
    public void EnterLastShot(LastShot.ProjectileImp projectile)
    {
        DisableAttack(ConstantTable.GetInt(43038) != 0);

        SetOpState(PhaseKind.LastShot2);

        InputResponser.SetProcessor(projectile);

        CameraController.Instance.SetTargetBehaviour(projectile.CameraBehaviour);
        CameraController.Instance.SetAimingFOV(ConstantTable.GetFloat(43042), ConstantTable.GetFloat(43046), ConstantTable.GetFloat(43050));
    }

    /// <summary>
    /// Each frame: a throttled OnTick, then input processing. View bookkeeping, pitch recovery and
    /// the scenery check follow only when the entity is alive and not stopped and both the main
    /// camera and CameraController exist. The session update and the aim check run every frame
    /// regardless.
    /// </summary>
    public void Update()
    {
        float time = TimeSource.GetTime(ConstantTable.GetInt(43054) != 0);
        float deltaTime = TimeSource.GetDeltaTime(ConstantTable.GetInt(43058) != 0);

        if (nextTickTime < time)
        {
            OnTick();
            // The next time is counted from now, not from the old nextTickTime, so a long frame
            // causes no catch-up runs.
            nextTickTime = time + ConstantTable.GetFloat(43062);
        }

        InputResponser.Input(deltaTime);

        if (!Entity.Behavior.Stop && Entity.IsAlive())
        {
            if (UnityEngine.Camera.main != null && CameraController.Instance != null)
            {
                Entity.Behavior.ViewState.CameraPosition = CameraController.Instance.GetViewDir();

                // Narrower fields of view give lower look sensitivity. At half the table FOV the
                // modifier is 0.5; at or above it, the modifier is 1.
                float mul = UnityEngine.Mathf.Clamp01(UnityEngine.Camera.main.fieldOfView / ConstantTable.GetFloat(43066));
                InputResponser.GetInputHandler().ViewInput.SensitivityModifier = mul;

                // Each later check overwrites the flag, so the last matching test decides.
                // aimingAdjust wins over autoAiming, and the weapon checks run only if the flag is
                // still set after both.
                bool isAdjustCrossbar = ConstantTable.GetInt(43070) != 0;

                if (autoAiming != null)
                {
                    if (autoAiming.IsAimingTarget)
                    {
                        isAdjustCrossbar = ConstantTable.GetInt(43074) != 0;
                    }
                }
                if (aimingAdjust != null)
                {
                    if (aimingAdjust.IsAimingTarget)
                    {
                        isAdjustCrossbar = ConstantTable.GetInt(43078) != 0;
                    }
                }

                if (isAdjustCrossbar)
                {
                    var controller = GameBase.PlayerController.TheController;
                    if (controller != null && controller.Viewer != null && controller.Viewer.Weapon != null)
                    {
                        var weapon = controller.Viewer.Weapon;

                        if (weapon.GetAimingTarget() is PawnBase)
                            isAdjustCrossbar = ConstantTable.GetInt(43082) != 0;

                        if (isAdjustCrossbar)
                        {
                            // The fire mode slot is picked and tested with table indices.
                            if (weapon.FireMode[ConstantTable.GetInt(43086)] != null)
                            {
                                if (weapon.FireMode[ConstantTable.GetInt(43090)].CanFire())
                                    isAdjustCrossbar = ConstantTable.GetInt(43094) != 0;
                            }
                        }
                    }
                }

                // Pitch recovery runs only when the flag survives every check above.
                if (isAdjustCrossbar)
                {
                    RecoverPitch(deltaTime);
                }

                if (movement != null)
                {
                    movement.VisualCheck();
                }
            }
        }

        if (GameGlobals.Session != null)
        {
            GameGlobals.Session.Update();
        }

        if (aimController != null)
        {
            aimController.CheckInLayer();
        }
    }

    /// <summary>
    /// Called by the input responder while this module is its processor. It writes move direction
    /// and speed into the view state and the Stat11 status flag, then applies look deltas. It
    /// returns a table flag, or a different one early when there is no CameraController.
    /// </summary>
    public bool viewProcess(float deltaTime, PlayerInputTypes.MoveInput move, PlayerInputTypes.ViewDelta view)
    {
        if (Entity.IsAlive())
        {
            if (CameraController.Instance == null)
                return ConstantTable.GetInt(43098) != 0;

            if (move.HasInput())
            {
                if (move.GetDirection() != UnityEngine.Vector3.zero)
                {
                    Entity.Behavior.ViewState.MoveVelocity = move.GetDirection();
                    Entity.Behavior.ViewState.MoveSpeed = move.GetSpeed();
                }
                else
                {
                    Entity.Behavior.ViewState.MoveVelocity = UnityEngine.Vector3.zero;
                    Entity.Behavior.ViewState.MoveSpeed = ConstantTable.GetFloat(43102);
                }
                // Stat11 is set when the requested velocity ends up zero, even with input present.
                Entity.Status.SetFlag(StatId.Stat11, Entity.Behavior.ViewState.MoveVelocity == UnityEngine.Vector3.zero);
            }
            else
            {
                Entity.Behavior.ViewState.MoveVelocity = UnityEngine.Vector3.zero;
                Entity.Behavior.ViewState.MoveSpeed = ConstantTable.GetFloat(43106);
                Entity.Status.SetFlag(StatId.Stat11, ConstantTable.GetInt(43110) != 0);
            }

            // Look input applies only while PlayerController.EnableView is set.
            var lockControl = GameBase.PlayerController.EnableView;

            if (view.HasMovement() && lockControl)
            {
                // Vertical delta goes to x, the pitch, and horizontal delta to y, the yaw,
                // following Unity's euler axes.
                UnityEngine.Vector3 offset = new UnityEngine.Vector3(view.DeltaY, view.DeltaX);

                if (aimingAdjust != null)
                {
                    // aimingAdjust runs first and autoAiming receives its output, so the two
                    // corrections stack.
                    offset = aimingAdjust.AdjustView(offset, deltaTime);
                }

                if (autoAiming != null)
                {
                    offset = autoAiming.AdjustView(offset, deltaTime);
                }

                Entity.Behavior.ViewState.Rotation.eulerAngles += offset;
                // Clamping happens after the offset is added, since the offset can push the pitch
                // past the bounds.
                ClampViewPitch();
            }
        }

        return ConstantTable.GetInt(43114) != 0;
    }

    public bool OnStartCrouch()
    {
        return ConstantTable.GetInt(43118) != 0;
    }

    public bool OnStopCrouch()
    {
        return ConstantTable.GetInt(43122) != 0;
    }

    public bool OnReload()
    {
        return ConstantTable.GetInt(43126) != 0;
    }

    /// <summary>
    /// Starts using a utility. The prefab is loaded from Resources only to read its mesh and
    /// animation URLs; those are downloaded, and OnUtilResourcesLoaded builds the instance. Returns
    /// the prefab's component rather than an instance, or null while an earlier load is pending.
    /// </summary>
    public LittleUtility UseUtil(string prefabPath, WeaponBase weapon)
    {
        if (utilPrefabPath != null)
            return null;

        utilPrefabPath = prefabPath;
        utilWeapon = weapon;

        UnityEngine.GameObject prefab = UnityEngine.Resources.Load(prefabPath) as UnityEngine.GameObject;
        LittleUtility gadget = prefab.GetComponent<LittleUtility>();

        List<string> url = new List<string>();
        url.Add(gadget.meshURL);
        url.Add(gadget.animURL);

        ResKit.ObjCache.StartDownload(url.ToArray(), new ResKit.OnAllLoadFinish(OnUtilResourcesLoaded), null, (ResKit.ObjCache.CacheType)ConstantTable.GetInt(43130), ResKit.ABContainer.GetABPathType((ResKit.ResGroup)ConstantTable.GetInt(43134)), ConstantTable.GetInt(43138) != 0);

        return gadget;
    }

    /// <summary>
    /// Removes ragdoll physics from obj and every child: each CharacterJoint and Rigidbody is
    /// destroyed. Colliders survive only on objects with a HitBoxFlag, which get their trigger flag
    /// from the table; all other colliders are destroyed. The loop's start and step come from the
    /// table.
    /// </summary>
    protected void StripPhysicsComponents(UnityEngine.GameObject obj)
    {
        UnityEngine.Transform[] transforms = obj.GetComponentsInChildren<UnityEngine.Transform>();
        for (int i = ConstantTable.GetInt(43142); i < transforms.Length; i += ConstantTable.GetInt(43150))
        {
            UnityEngine.Transform child = transforms[i];

            UnityEngine.CharacterJoint joint = child.GetComponent<UnityEngine.CharacterJoint>();
            if (joint != null)
            {
                UnityEngine.Object.Destroy(joint);
            }

            UnityEngine.Rigidbody body = child.GetComponent<UnityEngine.Rigidbody>();
            if (body != null)
            {
                UnityEngine.Object.Destroy(body);
            }

            UnityEngine.Collider collider = child.GetComponent<UnityEngine.Collider>();
            if (collider != null)
            {
                HitBoxFlag hitBox = child.GetComponent<HitBoxFlag>();
                if (hitBox != null)
                {
                    collider.isTrigger = ConstantTable.GetInt(43146) != 0;
                }
                else
                {
                    UnityEngine.Object.Destroy(collider);
                }
            }
        }
    }

    /// <summary>
    /// Download callback. It creates the action for the player entity. If the entity is not stopped
    /// and the brain accepts the action, it instantiates the prefab, links gadget and weapon,
    /// builds the animated mesh from the downloaded objects, strips its physics and centres it
    /// under the gadget. It then initialises the gadget and activates the action along the weapon's
    /// view direction.
    /// </summary>
    private void OnUtilResourcesLoaded()
    {
        if (this == null)
        {
            return;
        }

        LittleUtilityAction byWeapon = new LittleUtilityAction(GameGlobals.Player.Entity, ConstantTable.GetInt(43154));

        if (Entity.Behavior.Stop == false && byWeapon != null)
        {
            if (Entity.EntityBrain.SetCurrentAction(byWeapon))
            {
                UnityEngine.GameObject instance = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(utilPrefabPath)) as UnityEngine.GameObject;
                LittleUtility gadget = instance.GetComponent<LittleUtility>();

                // The cast requires utilWeapon to be a WeaponGadget; any other weapon throws here.
                gadget.UseWeapon = utilWeapon;
                ((GameWeapon.WeaponGadget)(object)utilWeapon).Gadget = gadget;

                UnityEngine.Object mesh = ResKit.ObjCache.GetObj(gadget.meshURL);
                UnityEngine.Animation animation = EngineUtil.CreateAnimAndMesh(gadget.transform, ResKit.ObjCache.GetObj(gadget.animURL), mesh, null);
                StripPhysicsComponents(animation.gameObject);
                animation.transform.parent = gadget.transform;
                animation.transform.localPosition = UnityEngine.Vector3.zero;
                animation.transform.localRotation = UnityEngine.Quaternion.identity;

                gadget.name = StringTable.GetString(36149);
                gadget.Init();
                byWeapon.Activate(Entity.GetActor(), Entity.WeaponControl().GetViewDirection(UnityEngine.Vector3.zero), gadget);
            }
        }

        // Cleared on every path, whether or not the action was accepted, so UseUtil can start
        // another load.
        utilPrefabPath = null;
    }

    /// <summary>
    /// An entry starts only for a turret, and only while the entity is not stopped, can move and is
    /// in Normal mode. The return value is the same table flag in every case.
    /// </summary>
    public bool CanUse(InteractionObject obj)
    {
        if (!Entity.Behavior.Stop)
        {
            if (!Entity.IsMoveDisabled())
            {
                if (PlyOpState == PhaseKind.Normal)
                {
                    InteractiveTurret turret = obj as InteractiveTurret;
                    if (turret != null)
                    {
                        BeginEnterTurret(turret);

                        Entity.Behavior.ViewState.InteractTarget = obj;
                    }
                }
            }
        }

        return ConstantTable.GetInt(43158) != 0;
    }

    /// <summary>
    /// Entry is deferred to the midpoint of a screen fade. The context object carries the turret
    /// and this module to that callback.
    /// </summary>
    void BeginEnterTurret(InteractiveTurret turret)
    {
        var context = new TurretEnterContext();
        context.interaction = turret;
        context.owner = this;

        BehaviourLocator<ScreenAlphaPanel, UISystem.ScreenAlphaBhvr>.GetInstance().StartFade((ScreenAlphaPanel.AlphaType)ConstantTable.GetInt(43162), new ScreenAlphaPanel.OnHalfCall(context.OnScreenHalf));
    }

    private UnityEngine.Transform GetPlayerTransform()
    {
        return Entity.CachedTransform;
    }

    private sealed class TurretEnterContext
    {
        internal InteractiveTurret interaction;
        internal PlayerModule owner;

        /// <summary>
        /// Mounts the player at the fade's midpoint, but only if the turret has a weapon
        /// controller.
        /// </summary>
        internal void OnScreenHalf()
        {
            TurretControlBase controller = interaction.WeaponController;
            if (controller != null)
            {
                owner.SetOpState(PhaseKind.InTurret);

                bool oldDisabled = ConstantTable.GetInt(240067) != 0;
                owner.Entity.SetAttackDisabled(ConstantTable.GetInt(240071) != 0);
                owner.Entity.Behavior.EnableGravity = ConstantTable.GetInt(240075) != 0;
                owner.Entity.Behavior.Stop = ConstantTable.GetInt(240079) != 0;
                owner.Entity.Behavior.ViewState.MoveVelocity = UnityEngine.Vector3.zero;
                // Movement and view rotation are zeroed so no walking or old look carries into the
                // turret.
                owner.Entity.Behavior.ViewState.Rotation = UnityEngine.Quaternion.identity;

                owner.InputResponser.SetProcessor(controller);

                CameraController.Instance.SetTargetBehaviour(controller.Camera);
                var eyeFov = GameBase.PlayerController.TheController.Viewer.GetEyeFOV();
                CameraController.Instance.SetAimingFOV(eyeFov, ConstantTable.GetFloat(240083), ConstantTable.GetFloat(240087));

                owner.InputResponser.AdjustWeaponView(ConstantTable.GetInt(240091) != 0, oldDisabled);

                BehaviourLocator<FireBtnWindow, UISystem.FireBtnBhvr>.GetInstance().EnterTurretMode();

                // The exit pose is captured before SetParent and the local pose reset. Taken
                // afterwards, it would be the turret's pose.
                owner.currentTurret = controller;
                owner.turretExitPosition = owner.Entity.CachedTransform.position;
                owner.turretExitRotation = owner.Entity.CachedTransform.rotation;

                owner.Entity.SetParent(controller.transform);
                owner.Entity.CachedTransform.localPosition = UnityEngine.Vector3.zero;
                owner.Entity.CachedTransform.localRotation = UnityEngine.Quaternion.identity;
            }
        }
    }
}

/// <summary>
/// Forwards trigger hits to the player only once a player is registered and only while its
/// requested move velocity exceeds a table threshold.
/// </summary>
internal sealed class PlayerTriggerCheck : UnityEngine.MonoBehaviour
{
    private void OnTriggerEnter(UnityEngine.Collider hit)
    {
        if (GameGlobals.Player != null)
            if (GameGlobals.Player.Entity.Behavior.ViewState.MoveVelocity.sqrMagnitude > ConstantTable.GetFloat(43170))
                GameGlobals.Player.OnTriggerEnter(hit);
    }
}
