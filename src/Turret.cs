/*
 * Aims a turret's neck bone at enemy characters and drives its weapon's primary fire. Initialize
 * must run first: it finds the bones by name, reads the start pitch and yaw, and builds two
 * AimAngle trackers. Init then binds the owner and resets the trackers. Each Update steps the
 * trackers toward the current aim point and composes viewDirection; with an owner, it also
 * refreshes or re-searches the target and starts or stops firing. LateUpdate then turns the neck
 * to viewDirection, and one TargetState carries target data between these steps.
 */
using UnityEngine;
using System;
using GameAI;
using GameBase;
using Gameplay;

public class Turret : MonoBehaviour
{
    public sealed class TurretSettings
    {
        /// <summary>
        /// Tuning values read from the constant table; this class only reads them.
        /// </summary>
        public float PitchSweep = ConstantTable.GetFloat(45570);
        public float PitchUpLimit = ConstantTable.GetFloat(45574);
        public float YawLeftLimit = ConstantTable.GetFloat(45578);
        public float YawRightLimit = ConstantTable.GetFloat(45582);
        public float SightAngle = ConstantTable.GetFloat(45586);
        public float RetargetDelay = ConstantTable.GetFloat(45590);
        public float PitchSpeed = ConstantTable.GetFloat(45594);
        public float YawSpeed = ConstantTable.GetFloat(45598);
        public float TurnSpeed = ConstantTable.GetFloat(45602);
    }

    /// <summary>
    /// Serializable, so the public boneSets field can be set per turret in the Unity inspector.
    /// </summary>
    [Serializable]
    public class BoneSet
    {
        public string baseBone;         //炮身和地面接触的骨骼
        public string muzzleBone;       //炮口
        public string neckBone;         //炮和底座接触的骨骼
        public string gunBone = "Top_Skel";     //炮身
    }
    private TurretSettings fireCriteria = new TurretSettings();

    public BoneSet boneSets = new BoneSet();

    //大炮旋转
    public Vector3 neckRotateAngle = new Vector3(0, 90, 0);
    //大炮的初始角度
    public Vector3 initialRotateAngle = new Vector3(0, -90, 0);

    /// <summary>
    /// The world-space direction the neck faces. It is rebuilt in each Update from the two trackers
    /// and applied in LateUpdate.
    /// </summary>
    private Vector3 viewDirection;

    private int fireCheckFrame;
    /// <summary>
    /// Grows by deltaTime while either tracker is still turning, and resets once both are within a
    /// table tolerance.
    /// </summary>
    private float fireCheckCounter;

    /// <summary>
    /// Pitch tracker, built from pitchAngle in Initialize.
    /// </summary>
    private AimAngle fiterLimit;

    private float pitchAngle;
    private float yawAngle;

    private Vector3 laserOriginRotation;
    private Vector3 laserOriginScale;

    private NavMeshAgent navAgent;
    private Entity2 ownerCharacter;

    /// <summary>
    /// Signed distance from the neck to the muzzle along the muzzle direction. Targets nearer than
    /// its absolute value are skipped.
    /// </summary>
    private float distToMuzzle;

    /// <summary>
    /// Yaw tracker, built from yawAngle in Initialize.
    /// </summary>
    private AimAngle viewLimit1;

    private float cosFireAngleXZ;
    private float cosFireAngleY;

    private bool isEnableFire = false;

    private TargetState fireTarget = new TargetState();
    private WeaponBase weapon;

    private Transform baseBone;
    private Transform neckBone;
    private Transform gunBone;
    private Transform muzzleBone;

    //if not, give up
    private bool isInitialized = false;

    /// <summary>
    /// Needs Initialize to have run, because the trackers it resets are created there. A null owner
    /// leaves the turret without targeting or fire.
    /// </summary>
    public void Init(Entity2 owner)
    {
        if (owner != null)
        {
            ownerCharacter = owner;
            fiterLimit.Reset(pitchAngle);

            viewLimit1.Reset(yawAngle);
        }
    }

    private Vector3 MuzzleDirection()
    {
        // The muzzle bone's negative forward axis is taken as the firing direction.
        return -muzzleBone.forward;
    }

    public Transform GetLaser()
    {
        return muzzleBone;
    }

    public Transform GetGun()
    {
        return gunBone;
    }

    public void Initialize(WeaponBase weapon)
    {

        this.weapon = weapon;
        this.weapon.IsShowBulletTrail = false;

        Transform bone;
        Transform[] bones = this.GetComponentsInChildren<Transform>();

        // Names are matched one bone at a time. neckBone and muzzleBone must be found, or the code
        // after the loop throws on them.
        for (int i = 0; i < bones.Length; i++)
        {
            bone = bones[i];

            if (bone.name == boneSets.baseBone)       //找到炮底部骨骼
            {
                this.baseBone = bone;
            }
            else if (bone.name == boneSets.muzzleBone)  //找到炮口骨骼
            {
                this.muzzleBone = bone;
            }
            else if (bone.name == boneSets.neckBone)    //找到底座骨骼
            {
                this.neckBone = bone;
            }
            else if (bone.name == boneSets.gunBone)     //找到炮身骨骼
            {
                this.gunBone = bone;
            }
            else if (this.baseBone != null && this.muzzleBone != null && this.gunBone != null && this.neckBone != null)
            {
                break;
            }
        }

        // The neck is turned by initialRotateAngle only long enough to read the starting pitch and
        // yaw against the turret's forward and up axes. Its forward is then put back.
        Vector3 shitForward = neckBone.forward;
        neckBone.rotation = neckBone.rotation * Quaternion.Euler(initialRotateAngle);
        CachedItemOne.DecomposeEulerAngle(transform.forward, transform.up, neckBone.forward, ref pitchAngle, ref yawAngle);
        neckBone.forward = shitForward;

        // Both trackers use the four-argument AimAngle constructor. After the start angle, the
        // three scaled settings act as the lower bound, the upper bound and the turning speed, in
        // that order.
        fiterLimit = new AimAngle(pitchAngle, fireCriteria.YawLeftLimit * ConstantTable.GetFloat(45346), fireCriteria.PitchUpLimit * ConstantTable.GetFloat(45350), fireCriteria.YawRightLimit * ConstantTable.GetFloat(45354));

        viewLimit1 = new AimAngle(yawAngle, fireCriteria.YawSpeed * ConstantTable.GetFloat(45358), fireCriteria.PitchSpeed * ConstantTable.GetFloat(45362), fireCriteria.TurnSpeed * ConstantTable.GetFloat(45366));

        // Stored as cosines so that later checks can compare a dot product with them directly.
        this.cosFireAngleXZ = Mathf.Cos(ConstantTable.GetFloat(45370) * fireCriteria.PitchSweep * ConstantTable.GetFloat(45374));
        this.cosFireAngleY = Mathf.Cos(ConstantTable.GetFloat(45378) * fireCriteria.SightAngle);

        this.laserOriginRotation = muzzleBone.localEulerAngles;
        this.laserOriginScale = muzzleBone.localScale;

        this.isEnableFire = true;

        distToMuzzle = Vector3.Dot(MuzzleDirection(), GetMuzzlePosition() - neckBone.position);

        fireCheckFrame = ConstantTable.GetInt(45386);
        
        // GetViewOriginPosition reads this agent's height, so the turret needs a NavMeshAgent
        // component.
        navAgent = GetComponent<NavMeshAgent>();
        
        isInitialized = true;
    }

    private Vector3 EyePosition(Entity2 character)
    {
        return character.GetPawn().GetEyePosition();
    }

    private Vector3 GetViewOriginPosition()
    {
        return transform.position + new Vector3(0, navAgent.height / 2.0f, 0);
    }

    public Vector3 GetMuzzlePosition()
    {
        return muzzleBone.position;
    }

    bool CanViewTarget(Entity2 target)
    {
            Vector3 playerPos = EyePosition(target);
            Vector3 muzzlePos = GetViewOriginPosition();

            Vector3 viewDirection = playerPos - muzzlePos;
            float distance = viewDirection.magnitude;

            // Casts along the normalised line from the view origin to the target's eye and stops
            // at the eye. Any non-trigger collider on the way blocks the view.
            RaycastHit[] hits = Physics.RaycastAll(muzzlePos, viewDirection / distance, distance, LayerMasks.WalkableMask);
            if (hits.Length > 1)
            {
                Array.Sort(hits, delegate (RaycastHit x, RaycastHit y) { return x.distance.CompareTo(y.distance); });
            }

            for (int idx = 0; idx < hits.Length; idx++)
            {
                RaycastHit hit = hits[idx];
                if (!hit.collider.isTrigger)
                {
                    return false;
                }
            }
            return true;
    }

    public void OnDestroy()
    {
        navAgent = null;
        ownerCharacter = null;
        fiterLimit = null;
        viewLimit1 = null;
    }



    private void SearchViewTarget(float time)
    {
        // Cleared first, so a search that finds no candidate leaves the turret without a target.
        fireTarget.Target = null;

        Entity2 viewTarget = null;
        float maxScore = 0;
        float cosDot = ConstantTable.GetFloat(45426);

        //暴力查找
        foreach (GameAI.AIPawn pawn in ownerCharacter.GetPawn().GameLevel.GetEntities<GameAI.AIPawn>())
        {
            Entity2 player = pawn.PlayerEntity;

            if(player == null)
            {
                continue;
            }
            if (!player.IsAlive()) continue;
            if (ownerCharacter.InTeam(player)) continue;

            Vector3 viewDir = EyePosition(player) - GetViewOriginPosition();
            float distance = viewDir.magnitude;

            // Candidates must lie between the muzzle offset and the weapon's range. The costlier
            // raycast runs only for those that pass.
            if (distance < Mathf.Abs(distToMuzzle))
            {
                continue;
            }
            if (distance >= weapon.ItemWeapon.Range)
            {
                continue;
            }

            viewDir = viewDir / distance;

            // The cosine between the current view direction and the line to the candidate: 1
            // straight ahead, -1 directly behind.
            float score = Vector3.Dot(ViewDirection, viewDir);

            if (!CanViewTarget(player))
            {
                continue;
            }

            // Distance becomes a falling term: a table constant minus the fraction of range. At
            // half range, it is that constant minus 0.5.
            distance = ConstantTable.GetFloat(45434) - distance / weapon.ItemWeapon.Range;
            float viewdistanceScore = (score + ConstantTable.GetFloat(45438)) / ConstantTable.GetFloat(45442);

            //射击目标的选择只依赖于距离和角度
            float sum = ConstantTable.GetFloat(45446) * distance + viewdistanceScore;

            // maxScore starts at 0, so a candidate is picked only if its combined score is
            // positive and beats every earlier candidate.
            if (sum > maxScore)
            {
                viewTarget = player;
                maxScore = sum;
                cosDot = score;
            }
        }

        if (viewTarget != null)
        {
            fireTarget.Target = viewTarget;
            fireTarget.AimPoint = EyePosition(viewTarget);
            fireTarget.AimTime = time;
            fireTarget.CanAim = true;
            fireTarget.IsInFieldOfView = cosDot > cosFireAngleY;
            // InRange starts false, so UpdateFire holds fire until an UpdateTarget pass that does
            // not re-search sets it.
            fireTarget.InRange = false;
            fireTarget.HasSight = true;
        }
    }


    /// <summary>
    /// 更新炮台的世界顶端方向
    /// </summary> 
    public void LateUpdate()
    {
        if (!isInitialized)
        {
            return;
        }

        // Skipped while viewDirection is zero, since a zero vector has no direction to face.
        if (viewDirection != Vector3.zero)
        {
            // Runs in LateUpdate, after animation, so this pose replaces the animated neck
            // rotation; neckRotateAngle then offsets it.
            neckBone.forward = viewDirection;
            neckBone.rotation = neckBone.rotation * Quaternion.Euler(neckRotateAngle);
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (!isInitialized)
        {
            return;
        }

        float timetimetime = Gameplay.TimeSource.GetDeltaTime(false);
        // The trackers turn every frame even without an owner; targeting and firing need one.
        UpdateMuzle(timetimetime);
        if (ownerCharacter != null)
        {
            // fireCheckFrame is set only in Initialize, so this gate either passes every frame or
            // never passes for the turret's life.
            if (fireCheckFrame > ConstantTable.GetInt(45466))
            {
                float timeofSearch = Gameplay.TimeSource.GetTime(true);
                // Passes an absolute time, which UpdateTarget compares with AimTime.
                UpdateTarget(timeofSearch);
            }
            UpdateFire(timetimetime);
        }
    }

    private void UpdateMuzle(float dt)
    {
        float pitch0 = fiterLimit.GetMaxAngle();
        float yaw0 = viewLimit1.GetMaxAngle();
        if (Mathf.Max(pitch0, yaw0) <= ConstantTable.GetFloat(45478))
        {
            fireCheckCounter = ConstantTable.GetFloat(45482);
        }
        else
        {
            fireCheckCounter += dt;
        }

        // The trackers step before the new target is set, so a Reset below takes effect from the
        // next frame.
        fiterLimit.UpdateConstrain(dt);
        viewLimit1.UpdateConstrain(dt);

        viewDirection = CachedItemOne.ComposeEulerAngle(transform.forward, transform.up, fiterLimit.GetValue(), viewLimit1.GetValue());

        if (fireTarget.Target != null)
        {
            float pitch = ConstantTable.GetFloat(45490);
            float yaw = ConstantTable.GetFloat(45494);
            // Aim is taken from the muzzle, while the view checks use the raised view origin.
            Vector3 direction = Vector3.Normalize(fireTarget.AimPoint - GetMuzzlePosition());

            CachedItemOne.DecomposeEulerAngle(transform.forward, transform.up, direction, ref pitch, ref yaw);
            fiterLimit.Reset(pitch);
       
            viewLimit1.Reset(yaw);
        }
    }
    void UpdateFire(float dt)
    {
        if (!isEnableFire)
        {
            if (weapon.FireMode[MouseKey.MOUSE_KEY_BUTTON0].IsFiring)
            {
                weapon.ClientStopFire(MouseKey.MOUSE_KEY_BUTTON0);
            }
            return;
        }

        // Fires only while a target is held, in the field of view and in range. The IsFiring
        // checks make start and stop calls happen only on a change.
        if (fireTarget.Target != null && fireTarget.IsInFieldOfView && fireTarget.InRange)   //瞄准--->开火
        {
            if (!weapon.FireMode[MouseKey.MOUSE_KEY_BUTTON0].IsFiring)
            {
                weapon.ClientStartFire(MouseKey.MOUSE_KEY_BUTTON0);
            }
        }
        else
        {
            if (weapon.FireMode[MouseKey.MOUSE_KEY_BUTTON0].IsFiring)    //未瞄准--->停火
            {
                weapon.ClientStopFire(MouseKey.MOUSE_KEY_BUTTON0);
            }
        }
    }

    void UpdateTarget(float dt)
    {
        bool needSearchTarget = false;
        // A search is needed if there is no target, the target has died, or RetargetDelay has
        // passed since AimTime. For example, with an AimTime of 5 and a delay of 2, a search
        // happens from time 7.
        needSearchTarget |= (fireTarget.Target == null || !fireTarget.Target.IsAlive());

        needSearchTarget |= (dt - fireTarget.AimTime >= fireCriteria.RetargetDelay);

        if (needSearchTarget)
        {
            SearchViewTarget(dt);
        }
        else if (fireTarget.Target != null)
        {
            Vector3 direction = EyePosition(fireTarget.Target) - GetViewOriginPosition();

            float distance = Vector3.Magnitude(direction);
            float score = Vector3.Dot(ViewDirection, direction / distance);

            fireTarget.CanAim = ConstantTable.GetInt(45534) != 0;

            // Within a table distance, the field-of-view result is a fixed table flag; beyond it,
            // the cosine is compared with cosFireAngleY.
            fireTarget.IsInFieldOfView = distance < ConstantTable.GetFloat(45538) ? ConstantTable.GetInt(45542) != 0 : score > cosFireAngleY;
            fireTarget.InRange = distance < weapon.ItemWeapon.Range;

            fireTarget.HasSight = CanViewTarget(fireTarget.Target);
            // AimTime refreshes only while the target can be aimed at, is in range and is in
            // sight. A visible target is therefore kept, and a hidden one is dropped once
            // RetargetDelay passes.
            if (fireTarget.CanAim && fireTarget.InRange && fireTarget.HasSight)
            {
                fireTarget.AimPoint = EyePosition(fireTarget.Target);
                fireTarget.AimTime = dt;
            }
        }
    }

    public Vector3 ViewDirection
    {
        get { return viewDirection; }
    }

    public bool EnableFire
    {
        get { return isEnableFire; }
        set { isEnableFire = value; }
    }

    private sealed class TargetState
    {
        public Entity2 Target;
        public bool CanAim;
        public bool InRange;
        public bool IsInFieldOfView;
        public bool HasSight;
        public Vector3 AimPoint;
        /// <summary>
        /// The time of the last confirmed aim, taken from TimeSource's absolute clock.
        /// </summary>
        public float AimTime;
    }
}
