/*
 * Each frame this picks an enemy pawn to aim at, computes a camera rotation toward it, and sets a
 * flag that tells callers the assist is steering. Update reads the target that the player's weapon
 * reports and resets the angle offset when that target changes. It then passes the target to
 * FindATarget2, which sphere-casts along the view to find the enemy nearest the view direction
 * when the weapon has none. A target chosen once is held for 0.2 s while it lives, and targetQuat
 * and the flag are set only with a clear line of sight. GetSens turns the AutoSight setting into a
 * sensitivity.
 */
using UnityEngine;
using GameBase;
using GameAI;
using UISystem;

/// <summary>
/// 瞄准辅助：搜索准星附近的敌人，并计算朝向目标的旋转。
/// </summary>
public class AimingAssist : MonoBehaviour, ObNPMemberBase
{
    /// <summary>
    /// GetSens lerps from MaxSensitivity at a setting of 0 to MinSensitivity at a setting of 1;
    /// with these defaults a setting of 0.5 gives 35.
    /// </summary>
    public float MinSensitivity = 50.0f;
    public float MaxSensitivity = 20.0f;
    /// <summary>
    /// Sphere radius, in world units, of the sweep in FindATarget2.
    /// </summary>
    public float AutoAimRadius = 0.5f;
    /// <summary>
    /// Hits at or nearer than MinDistance, or at or beyond MaxDistance, are skipped; MaxDistance is
    /// also the sweep length.
    /// </summary>
    public float MinDistance = 5.0f;
    public float MaxDistance = 1000.0f;
    public float MinMoveSpeed = 10.0f;
    public float MaxMoveSpeed = 5.0f;
    public float InterruptDist = 100.0f;

    /// <summary>
    /// Euler-angle offset added to the look rotation; it is reset to zero whenever the weapon's
    /// target changes.
    /// </summary>
    private Vector3 additionalRange = Vector3.zero;

 	private const float UpdateInterval = 0.05f;
 	/// <summary>
 	/// Last rotation computed toward the target, with additionalRange applied; it keeps its old
 	/// value when no target is visible.
 	/// </summary>
 	private Quaternion targetQuat;
    private float maxMoveInterval;
    private float lastCheckTime;
    private MonoBehaviour targetInSight;
    private bool usingAimingAssist;
    /// <summary>
    /// The weapon target seen on the previous Update, kept only to detect a change.
    /// </summary>
    private MonoBehaviour imTargetInSight;
    /// <summary>
    /// Lock: FindATarget2 prefers this pawn until Gameplay time reaches currentAimTargetValidTime.
    /// </summary>
    private PawnBase currentAimTarget;
    private float currentAimTargetValidTime;

	#region Property

    /// <summary>
    /// 是否正在使用瞄准辅助
    /// </summary>
    public bool IsAutoAimEnabled
    {
        get { return usingAimingAssist; }
    }

    public bool IsAimingTarget
    {
        get { return targetInSight != null; }
    }

    Transform _cameraTranform;
    public Transform CameraTranform
    {
        set { _cameraTranform = value; }
        get { return _cameraTranform; }
    }
	#endregion

    public float GetSens()
    {
        // Returns 1 when the weapon sees nothing or while the assist is steering. If auto-aim is
        // disabled globally, percent stays 1 and MinSensitivity is returned. For example, a
        // setting of 0.25 gives Lerp(20, 50, 0.25) = 27.5.
        if (targetInSight == null || usingAimingAssist)
        {
            return 1.0f;
        }

        float percent = 1.0f;
        if (PlayerController.EnableAutoAim)
        {
            percent = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.AutoSight), 0.0f, 1.0f);
        }

        return Mathf.Lerp(MaxSensitivity, MinSensitivity, percent);
    }

    /// <summary>
    /// 瞄准辅助灵敏度是否关闭。
    /// </summary>
    private bool IsAutoSightOff()
    {
        // percent starts at 0, so globally disabled auto-aim counts as off. The clamp keeps stored
        // settings within 0..1 before the comparison.
        float percent = 0.0f;
        if (PlayerController.EnableAutoAim)
        {
            percent = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.AutoSight), 0.0f, 1.0f);
        }

        return Mathf.Approximately(percent, 0.0f) == true;
    }

    public void Update()
    {
        // Cleared first so the flag describes only this frame. Returning early below leaves
        // targetInSight, and so IsAimingTarget, as the last frame that ran set it.
        usingAimingAssist = false;
        //瞄准辅助灵敏度的设置
        if (IsAutoSightOff())
        {
            return;
        }

        lastCheckTime = Time.time + UpdateInterval;
        // Cleared so that any null in the controller, viewer or weapon chain leaves no target.
        targetInSight = null;

        PlayerController pctrl = PlayerController.TheController;
        if (pctrl != null)
        {
            if (pctrl.Viewer != null)
            {
                if (pctrl.Viewer.Weapon != null)
                {
                    var weapon = pctrl.Viewer.Weapon;
                    targetInSight = weapon.GetAimingTarget();
                    //说明该武器要瞄准的目标发生变化 清空四个角度的偏移
                    if (targetInSight != imTargetInSight)
                    {
                        additionalRange = Vector3.zero;
                        imTargetInSight = targetInSight;
                    }
                }
            }
        }

        // A weapon target that is not a PawnBase becomes null here, so FindATarget2 then searches
        // on its own.
        PawnBase p = targetInSight as PawnBase;
        FindATarget2(p);
	}

    /// <summary>
    /// 搜索在 AutoAimRadius 范围内、距离准星最近的敌人，计算朝向目标的旋转。
    /// </summary>
    void FindATarget2(PawnBase aimingByWeaponTarget)
    {
        // The sweep only hits colliders on the local and default pawn layers.
        int rayLayers = (1 << PhysicsLayer.LocalPawn) + 
                (1 << PhysicsLayer.DefaultPawn);

        RaycastHit hitInfo;

        PlayerController pctrl = PlayerController.TheController;
        if (pctrl != null)
        {
            if (pctrl.MyPawn != null)
            {
                if (aimingByWeaponTarget == null) //未瞄准可用目标
                {
                    Vector3 viewDir = pctrl.MyPawn.GetViewDirection(Vector3.zero);

                    Vector3 eyePos = pctrl.MyPawn.GetEyePosition();
                    // SphereCastAll returns every hit along the sweep in no set order, so the loop
                    // below chooses by angle rather than by the first hit.
                    RaycastHit[] rayHits = Physics.SphereCastAll(eyePos, AutoAimRadius, 
                                    viewDir, MaxDistance, rayLayers);
                    if (rayHits.Length > 0)
                    {
                        // Only pawns within 5 degrees of the view direction qualify, and the
                        // smallest angle wins; with hits at 3 and 1.5 degrees, the 1.5-degree pawn
                        // is chosen.
                        float maxAngle = 5.0f;
                        foreach (RaycastHit r in rayHits)
                        {
                            PawnBase p = EngineUtil.GetComponentInParent<PawnBase>(r.collider.transform);
                            if (p == null)
                            {
                                continue;
                            }
                            // MainPawn decides team membership, while MyPawn supplies the eye
                            // position and view direction.
                            if (pctrl.MainPawn.IsTeammate(p))
                            {
                                continue;
                            }
                            if (p.Dead)
                            {
                                continue;
                            }
                            
                            if (r.distance <= MinDistance ||
                                r.distance >= MaxDistance)
                            {
                                continue;
                            }

                            // The angle is measured from the eye to the pawn's CenterPosition, not
                            // to the point where the sphere hit it.
                            float ag = Vector3.Angle(viewDir, (p.CenterPosition - eyePos).normalized);
                            if (ag < maxAngle)
                            {
                                maxAngle = ag;
                                hitInfo = r;
                                aimingByWeaponTarget = p;
                            }
                        }
                    }
                }

                /// 锁定目标的有效时间内，目标仍存活则继续瞄准该目标
                if (Gameplay.TimeSource.Time < currentAimTargetValidTime)
                {
                    // Inside the lock window, a living locked pawn replaces whatever the weapon or
                    // the sweep chose, even a different pawn.
                    if (currentAimTarget != null)
                    {
                        if (!currentAimTarget.Dead)
                        {
                            if (aimingByWeaponTarget != currentAimTarget)
                            {
                                aimingByWeaponTarget = currentAimTarget;
                            }
                        }
                    }
                }

                if (aimingByWeaponTarget != null)
                {
                    ///指向 怪物正中心
                    aimingByWeaponTarget.IgnoreRaycast(true);

                    // IgnoreRaycast brackets the linecast so the target's own colliders do not
                    // block it; only Default-layer geometry between the eye and the center counts.
                    // It is restored below whatever the result.
                    Vector3 center = aimingByWeaponTarget.CenterPosition;
                    Vector3 eyePos = pctrl.MyPawn.GetEyePosition();
                    // When the view is blocked, nothing is updated: targetQuat keeps its old value
                    // and the flag stays false.
                    if (!Physics.Linecast(eyePos, center, 1 << PhysicsLayer.Default))
                    {
                        // The 0.2 s window starts only when the target changes. A target that is
                        // kept is not re-extended, so after 0.2 s it stays only if the weapon or
                        // the sweep picks it again.
                        if (this.currentAimTarget != aimingByWeaponTarget)
                        {
                            this.currentAimTargetValidTime = Gameplay.TimeSource.Time + 0.2f;
                            this.currentAimTarget = aimingByWeaponTarget;
                        }

                        // The aim point comes from GetAutoAimPosition and is measured from the
                        // camera, while the visibility test used CenterPosition from the eye.
                        Vector3 tarPos = aimingByWeaponTarget.GetAutoAimPosition();
                        Vector3 deltaDir = tarPos - CameraTranform.position;
                        Quaternion targetLook = Quaternion.LookRotation(deltaDir.normalized);
                        // The offset is added in Euler space to the look rotation's angles.
                        targetLook = Quaternion.Euler(targetLook.eulerAngles + additionalRange);
                        targetQuat = targetLook;

                        maxMoveInterval = Gameplay.TimeSource.Time;
                        float angle = Quaternion.Angle(CameraTranform.rotation, targetQuat);
                        // The assist switches on only when the view is more than 5 degrees off.
                        // It is switched back off at the start of each Update.
                        if (angle > 5.0f)
                        {
                            if(CameraTranform.rotation != targetQuat)
                                usingAimingAssist = true;
                        }
                    }
                    aimingByWeaponTarget.IgnoreRaycast(false);
                }
            }
        }
    }
}
