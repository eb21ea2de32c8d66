/*
 * Steers the view toward a nearby enemy while a mode turned on through AutoAim is active. Update
 * runs at most every 0.1 s. It sweeps a sphere along the view and picks the living, non-teammate,
 * non-invincible AIPawn nearest the view direction within 5 degrees. It keeps that pawn only if it
 * is visible and agrees with the previous target, and it turns the mode off when nothing is kept.
 * Each frame AdjustView adds part of the rotation toward that pawn to the caller's input.
 */
using UnityEngine;
using GameBase;
using GameAI;
using UISystem;

/// <summary>
/// 自动瞄准：搜索准星附近的敌人，并将观察方向逐渐转向目标。
/// </summary>
public class AutoAiming : MonoBehaviour, ObNPMemberBase
{
    private const float UpdateInterval = 0.1f;

    /// <summary>
    /// Sphere radius of the target sweep in Update.
    /// </summary>
    public float AffectRadius = 5.0f;

    /// <summary>
    /// Multiplied by deltaTime to give the Slerp fraction: at 2 and a 0.02 s frame, the view turns
    /// 4% of the way to the target.
    /// </summary>
    public float Speed = 2.0f;
	
	private float lastCheckTime;
    private bool autoAim;
	private AIPawn currentAimTarget;
	/// <summary>
	/// Sticky target: a different pawn can replace it only once it is null or dead.
	/// </summary>
	private AIPawn target;

    private Vector3 crossHairPos;

    private void Awake()
    {
        // Screen center in pixels, taken once in Awake with integer division, so it does not
        // follow later resolution changes.
        crossHairPos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }

	#region Property
	public bool IsAimingTarget
	{
		get { return currentAimTarget != null; }
	}
	
    Transform _cameraTranform;
    public Transform CameraTranform
	{
		set { _cameraTranform = value; }
	    get { return _cameraTranform; }
	}
	#endregion

    public void AutoAim(bool isOn)
    {
        // Turning the mode on also clears AimingAdjust's manual adjustment on the same object;
        // turning it off only clears the flag.
        autoAim = isOn;
        if (autoAim)
        {
            var aimingAdjust = gameObject.GetComponent<AimingAdjust>();
            if (aimingAdjust != null)
            {
                aimingAdjust.ClearManualAdjust();
            }
        }
    }

    /// <summary>
    /// 自动瞄准
    /// </summary>
    public Vector3 AdjustView(Vector3 input, float deltaTime)
    {
        // The input is returned unchanged unless auto-aim is enabled globally, the mode is on, and
        // Update has found a target.
        if (PlayerController.EnableAutoAim)
        {
            if (autoAim)
            {
                if (currentAimTarget != null)
                {
                    Vector3 deltaPosition = currentAimTarget.GetAutoAimPosition() - CameraTranform.position;
                    Quaternion aimQuaternion = Gameplay.GameGlobals.Player.Entity.PlayerState2.ViewState.ViewQuaternion;
                    Quaternion targetQuaternion = Quaternion.LookRotation(deltaPosition);
                    // Quaternion.Slerp clamps its fraction, so when deltaTime * Speed reaches 1
                    // the view jumps straight to the target.
                    targetQuaternion = Quaternion.Slerp(aimQuaternion, targetQuaternion, deltaTime * Speed);

                    // Euler angles lie in 0..360, so this difference can jump by about 360 across
                    // the wrap; the checks below bring x and y back. For example, a yaw going from
                    // 359 to 1 gives -358, and adding 360 gives 2.
                    input += targetQuaternion.eulerAngles - aimQuaternion.eulerAngles;

                    // Only x and y are wrapped; z passes through unchanged.
                    if (input.x > 90)
                    {
                        input.x -= 360;
                    }
                    else if (input.x < -90)
                    {
                        input.x += 360;
                    }

                    if (input.y > 90)
                    {
                        input.y -= 360;
                    }
                    else if (input.y < -90)
                    {
                        input.y += 360;
                    }
                }
             }
        }

        return input;
    }

    public void Update()
    {
		if (PlayerController.EnableAutoAim == false || !autoAim)
		{
			return;
		}

		float curTime = Gameplay.TimeSource.Time;
		// Between checks, currentAimTarget keeps the result of the last search.
		if (curTime < lastCheckTime)
		{
			return;
		}
		lastCheckTime = curTime + UpdateInterval;
		// Cleared before the search so that a failed search ends aiming.
		currentAimTarget = null;

		PlayerController pctrl = PlayerController.TheController;
		if (pctrl != null)
		{
			if (pctrl.MyPawn != null)
            {
                AIPawn p = null;
                Vector3 viewDir = pctrl.MyPawn.GetViewDirection(Vector3.zero);

                Vector3 eyePos = pctrl.MyPawn.GetEyePosition();
                // Unlike the distance checks elsewhere, this sweep covers all layers over a fixed
                // 1000 units and has no distance bounds.
                RaycastHit[] rayHits = Physics.SphereCastAll(eyePos, AffectRadius, viewDir, 1000.0f, Physics.AllLayers);
                if (rayHits.Length > 0)
                {
                    // Only pawns within 5 degrees of the view direction qualify, and the smallest
                    // angle wins.
                    float maxAngle = 5.0f;
                    foreach (RaycastHit r in rayHits)
                    {
                        AIPawn componentPawn = EngineUtil.GetComponentInParent<AIPawn>(r.collider.transform);
                        if (componentPawn == null)
                        {
                            continue;
                        }
                        if (pctrl.MainPawn.IsTeammate(componentPawn))
                        {
                            continue;
                        }
                        if (componentPawn.Dead)
                        {
                            continue;
                        }
                        if (componentPawn.IsInvincible())
                        {
                            continue;
                        }

                        float ag = Vector3.Angle(viewDir, (componentPawn.CenterPosition - eyePos).normalized);
                        if (ag < maxAngle)
                        {
                            maxAngle = ag;
                            p = componentPawn;
                        }
                    }
                }

                if (p != null)
                {
                    // IgnoreRaycast brackets the linecast so the pawn's own colliders don't block
                    // the view test.
                    p.IgnoreRaycast(true);
                    if (!Physics.Linecast(pctrl.MyPawn.GetEyePosition(), p.CenterPosition, 1 << PhysicsLayer.Default))
                    {
						// A new pawn is accepted only if there was no target, the old one died, or
						// it is the same pawn. Otherwise currentAimTarget stays null, and the
						// block below turns the mode off; for example, with A alive and B now
						// closest, aiming stops.
						if(target == null || target.Dead || target == p)
						{
							target = p;
                        	currentAimTarget = p;
						}
                    }
                    p.IgnoreRaycast(false);
                }
			}
		}

		// Once no target is found, the mode stays off until AutoAim(true) is called again.
		if(currentAimTarget == null)
		{
			target = null;
            autoAim = false;
		}
	}
}
