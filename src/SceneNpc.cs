using UnityEngine;
using GameBase;
using Gameplay;

/// <summary>
/// A scene object the player operates by holding the operate key near it (carry points, fuel,
/// battle zones, the C4 charge). SceneNpcOperator drives it: StartOperate when the hold begins,
/// BreakOperate when it is let go, RequestOperate when the hold time has passed; the NPC then
/// takes OperatingTime seconds and reaches SceneNpcState.Operated.
/// </summary>
public class SceneNpc : MonoBehaviour
{
    public int NpcId;
    public int NpcGroupId;

    /// <summary>
    /// Seconds the player must hold the key; 0 or less requests the operation at once.
    /// </summary>
    public float PlayerOperateTime;
    public string PlayerOperateText;

    /// <summary>
    /// Seconds from the request until the NPC is operated.
    /// </summary>
    public float OperatingTime;

    /// <summary>
    /// 1 makes the progress bar run backwards.
    /// </summary>
    public int ProgressBarReverse;
    public bool BreakOperateOnSuffer;

    /// <summary>
    /// Farthest distance from which a player can operate the NPC; 3 is where the operator's view
    /// ray stops looking.
    /// </summary>
    public float OperateDistance = 3f;

    public string ShowText;
    public Color ShowTextColor = Color.green;

    private SceneNpcState mState = SceneNpcState.Normal;
    private SwitchRegistry mLevel;
    private PlayerPawnBase mOperator;
    private float mOperatingLeft = -1f;

    /// <summary>
    /// Called by the level's SceneNpcHost when the map is loaded.
    /// </summary>
    public void Init(SwitchRegistry level)
    {
        mLevel = level;
    }

    public SceneNpcState State
    {
        get { return mState; }
        set { mState = value; }
    }

    /// <summary>
    /// Moves to newState, lets the NPC react to it and tells the level's state-change events.
    /// </summary>
    public void SetState(SceneNpcState newState, PlayerPawnBase pawn)
    {
        SceneNpcState oldState = mState;
        mState = newState;
        if (pawn != null)
        {
            mOperator = pawn;
        }
        HandleStateChange(newState);
        if (mLevel != null)
        {
            mLevel.GetSwitchCenter().SceneNpcHost.InjectNpcChangeStateEvent(this, oldState, newState);
        }
    }

    protected virtual void HandleStateChange(SceneNpcState newState)
    {
    }

    public bool CanOperate()
    {
        return mState == SceneNpcState.Normal;
    }

    public bool CanReach(Vector3 position)
    {
        return Vector3.Distance(position, transform.position) <= OperateDistance;
    }

    public bool IsBreakOperateOnSuffer()
    {
        return BreakOperateOnSuffer;
    }

    /// <summary>
    /// Refreshes the prompt for the pawn looking at the NPC; true when the NPC can be operated.
    /// </summary>
    public bool RefreshShowData(PlayerPawnBase pawn)
    {
        if (string.IsNullOrEmpty(ShowText))
        {
            ShowText = PlayerOperateText;
        }
        return CanOperate();
    }

    public void StartOperate()
    {
        if (mState == SceneNpcState.Normal)
        {
            mState = SceneNpcState.PlayerOperating;
        }
    }

    public void BreakOperate()
    {
        if (mState == SceneNpcState.PlayerOperating)
        {
            mState = SceneNpcState.Normal;
        }
    }

    /// <summary>
    /// Called every tick while the NPC is the operator's target; false breaks the operation.
    /// </summary>
    public virtual bool ProcessOperate()
    {
        return mState == SceneNpcState.Normal || mState == SceneNpcState.PlayerOperating;
    }

    /// <summary>
    /// The player's hold is complete: the NPC is operated after OperatingTime.
    /// </summary>
    public void RequestOperate(PlayerPawnBase pawn)
    {
        if (mState != SceneNpcState.Normal && mState != SceneNpcState.PlayerOperating)
        {
            return;
        }
        mOperator = pawn;
        if (OperatingTime <= 0f)
        {
            SetState(SceneNpcState.Operated, pawn);
        }
        else
        {
            mOperatingLeft = OperatingTime;
        }
    }

    public void Update()
    {
        if (mOperatingLeft < 0f)
        {
            return;
        }
        mOperatingLeft -= TimeSource.GetDeltaTime(false);
        if (mOperatingLeft < 0f)
        {
            SetState(SceneNpcState.Operated, mOperator);
        }
    }
}
