/*
 * Lets the main character operate scene NPCs in front of the camera. Tick drops the target when
 * the pawn is missing, is not the main character or is dead. Otherwise it counts down any timed
 * operation, starts or breaks operation depending on whether F is held, and every 0.16 seconds
 * raycasts from the main camera to choose a target. Timed operations show a progress bar and send
 * the request when the timer reaches zero, while untimed ones request at once. Requests are sent
 * at most once per second. SetPawn must be called first, or Tick only stops.
 */
using GameBase;
using UnityEngine;

public class SceneNpcOperator
{
    private PlayerPawnBase mPawn;

    /// <summary>
    /// Set by the first valid Tick. Stop breaks the operation only while this is set.
    /// </summary>
    private bool mWorking = false;

    private float mMaxTime = 0.0f;

    /// <summary>
    /// Counts down from mMaxTime. Crossing zero sends the request once.
    /// </summary>
    private float mLeftTime = 0.0f;

    private float mLastRequestTime = 0.0f;

    private float mLastDetectTime = 0.0f;

    private float mDeltaDetectTime = 0.16f;

    private string mText;

    /// <summary>
    /// The NPC under the crosshair. mOperatingSceneNpc is the one being timed, and it stays null
    /// for untimed NPCs.
    /// </summary>
    protected SceneNpc mTargetSceneNpc;

    protected SceneNpc mOperatingSceneNpc;

    /// <summary>
    /// Setting a target whose display data comes back visible starts operating at once while the operate key is held.
    /// </summary>
    protected SceneNpc TargetSceneNpc
    {
        get
        {
            return mTargetSceneNpc;
        }
        set
        {
            mTargetSceneNpc = value;
            if(null != mTargetSceneNpc)
            {
                bool bVisible = mTargetSceneNpc.RefreshShowData(mPawn);
                if(bVisible && Input.GetKey(KeyCode.F))
                {
                    BeginOperate();
                }
            }
        }
    }

    public string ShowText
    {
        get
        {
            // The target's prompt is hidden while an operation is running.
            if (null == mOperatingSceneNpc && null != TargetSceneNpc)
                return TargetSceneNpc.ShowText;
            return null;
        }
    }

    public Color ShowTextColor
    {
        get
        {
            if (null == mOperatingSceneNpc && null != TargetSceneNpc)
                return TargetSceneNpc.ShowTextColor;
            return Color.green;
        }
    }

    public string OperatingText()
    {
        return mText;
    }

    public float OperatingProgress()
    {
        // Gives the fraction of time remaining: a maximum of 2 with 0.5 left returns 0.25. Returns
        // 1 when nothing is operating or the maximum is 0.
        if(null != mOperatingSceneNpc && mLeftTime >= 0.0f && mMaxTime > 0.0f)
        {
            return mLeftTime / mMaxTime;
        }
        return 1.0f;
    }

    public void SetPawn(PlayerPawnBase pawn)
    {
        mPawn = pawn;
    }

    public void BeginOperate()
    {
        // Prevents F held across frames from restarting the timer, including after it has
        // finished, until BreakOperate clears it.
        if (null != mOperatingSceneNpc && mOperatingSceneNpc == TargetSceneNpc)
            return;
        if (null == TargetSceneNpc || !TargetSceneNpc.CanOperate())
            return;
        // Untimed operations never set mOperatingSceneNpc. Holding F therefore calls
        // RequestOperate on every Tick, and the one-second throttle limits how often requests are
        // sent.
        if(TargetSceneNpc.PlayerOperateTime<=0)
        {
            RequestOperate(TargetSceneNpc);
            return;
        }
        mOperatingSceneNpc = TargetSceneNpc;
        mMaxTime = mOperatingSceneNpc.PlayerOperateTime;
        mLeftTime = mMaxTime;
        mText = mOperatingSceneNpc.PlayerOperateText;
        TargetSceneNpc.StartOperate();

        Gameplay.MainProgressBar mpb = Gameplay.BehaviourLocator<Gameplay.MainProgressBar, UISystem.MainProgressBarBhvr>.GetInstance();
        if (null != mpb)
            mpb.Show(OperatingProgress, OperatingText, 1 == mOperatingSceneNpc.ProgressBarReverse, true);
    }

    /// <summary>
    /// Notifies the current target, not mOperatingSceneNpc, even when nothing is operating. Tick
    /// calls this on every frame that F is not held. Clearing mLeftTime keeps a cancelled timer
    /// from sending its request.
    /// </summary>
    public void BreakOperate()
    {
        if (null != TargetSceneNpc)
            TargetSceneNpc.BreakOperate();
        mOperatingSceneNpc = null;
        mMaxTime = 0.0f;
        mLeftTime = 0.0f;
    }

    public void Stop()
    {
        if (mWorking)
        {
            BreakOperate();
            mWorking = false;
        }
    }

    public void Tick()
    {
        if (null == mPawn || !mPawn.IsMainChar() || mPawn.Dead )
        {
            Stop();
            if(null != TargetSceneNpc)
            {
                TargetSceneNpc = null;
            }
            return;
        }

        if (!mWorking)
        {
            mWorking = true;
        }

        // Runs before the key check, so a timer that ends in the same frame F is released still
        // sends its request.
        if (mLeftTime > 0.0f)
        {
            mLeftTime -= Gameplay.TimeSource.GetDeltaTime(false);
            if (mLeftTime <= 0.0f)
            {
                mLeftTime = 0.0f;
                if (null != mOperatingSceneNpc)
                    RequestOperate(mOperatingSceneNpc);
            }
        }

        if (Input.GetKey(KeyCode.F))
        {
            BeginOperate();
        }
        else
        {
            BreakOperate();
        }

        if (null != TargetSceneNpc)
        {
            // The target can cancel the operation each frame by returning false.
            if(!TargetSceneNpc.ProcessOperate())
            {
                BreakOperate();
            }
        }

        if (Time.time - mLastDetectTime > mDeltaDetectTime)
        {
            mLastDetectTime = Time.time;
            Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
            forward.Normalize();
            Vector3 rayOrigin = Camera.main.transform.position;
            bool bFound = false;
            // The ray has a budget of 6 units and keeps passing obstacles while more than 3
            // remain. For example, an unreachable NPC hit at 2.0 leaves 3.9; the next cast starts
            // just past the hit point, and a hit at 1.0 from there leaves 2.8, which ends the
            // loop.
            float temp_leftDetectDistance = 6f;
            while (temp_leftDetectDistance > 3)
            {
                RaycastHit hit;
                if (!Physics.Raycast(rayOrigin, forward, out hit, temp_leftDetectDistance)) break;
                if(null != hit.collider)
                {
                    SceneNpc sceneNpc = hit.collider.GetComponentInChildren<SceneNpc>();
                    if(null != sceneNpc)
                    {
                        // An NPC the pawn cannot reach is treated as see-through.
                        if(!sceneNpc.CanReach(mPawn.Transform.position))
                        {
                            temp_leftDetectDistance -= (hit.distance + 0.1f);
                            rayOrigin = hit.point + forward.normalized * 0.1f;
                        }
                        else
                        {
                            // A reachable NPC always ends the search. If it cannot be operated,
                            // bFound stays false and the current target is cleared below.
                            if(sceneNpc.CanOperate())
                            {
                                bFound = true;
                                if(TargetSceneNpc != sceneNpc)
                                {
                                    // Cancels the operation on the previous target before
                                    // switching.
                                    BreakOperate();
                                    TargetSceneNpc = sceneNpc;
                                }
                            }
                            break;
                        }
                    }
                    else
                    {
                        Transform rootTransform = hit.collider.transform;
                        // Player colliders can sit deep in a hierarchy, so the PlayerPawnBase is
                        // looked up on the root.
                        while(rootTransform.parent)
                        {
                            rootTransform = rootTransform.parent;
                        }
                        PlayerPawnBase playerPawn = rootTransform.GetComponent<PlayerPawnBase>();
                        if(null != playerPawn)
                        {
                            if (null != mPawn)
                            {
                                // While crouching the ray passes players with a smaller 0.1 step;
                                // otherwise it uses 0.3.
                                if(mPawn.MoveParam.moveState == CharMoveState.Crouch)
                                {
                                    temp_leftDetectDistance -= (hit.distance + 0.1f);
                                    rayOrigin = hit.point + forward.normalized * 0.1f;
                                    continue;
                                }
                            }
                            temp_leftDetectDistance -= (hit.distance + 0.3f);
                            rayOrigin = hit.point + forward.normalized * 0.3f;
                        }
                        else
                        {
                            // Any other collider blocks the ray.
                            break;
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            if(!bFound)
            {
                if(null != TargetSceneNpc)
                {
                    BreakOperate();
                    TargetSceneNpc = null;
                }
            }
        }
    }

    private void RequestOperate(SceneNpc npc)
    {
        // Time.time is compared against 1.0, so requests for any NPC are spaced at least one
        // second apart.
        if (Time.time - mLastRequestTime > 1.0)
        {
            mLastRequestTime = Time.time;
            npc.RequestOperate(mPawn);
        }
    }

    private void OnMainCharSufferDamage(PawnBase attacker, AttackerType attackerType, Vector3 dir, int weaponTypeId)
    {
        // Ignored unless a timed operation is running.
        if (null == mPawn || !mPawn.IsMainChar() || null == mOperatingSceneNpc)
            return;
        if(mOperatingSceneNpc.IsBreakOperateOnSuffer())
        {
            BreakOperate();
        }
    }
}
