using System.Security;

using UnityEngine;

using Gameplay;

/// <summary>
/// 自动瞄准
/// </summary>
public class AimingAdjust : MonoBehaviour, ObNPMemberBase
{
    private const float MIN_AIM_CORRECT = 0.1f;
    /// <summary>
    /// 我瞄准的对象
    /// </summary>
    private MonoBehaviour mAimingTarget;
    /// <summary>
    /// 记录对准目标时我的视线
    /// </summary>
    private Vector3 myLookForward;
    /// <summary>
    /// 记录对准目标的时间，超时则重新选择目标
    /// </summary>
    private float mKeepAimingTime;
    /// <summary>
    /// 记录开始插值瞄准的时间
    /// </summary>
    private float mAimStartTime;
    /// <summary>
    /// 记录刷新时间
    /// </summary>
    private float mUpdateTime;
    /// <summary>
    /// 记录锁定目标时摄像机的状态
    /// </summary>
    private bool mRecordMyLook;
    /// <summary>
    /// 记录锁定对象时摄像机的朝向
    /// </summary>
    private Quaternion mTargetCamRot;
    /// <summary>
    /// 记录锁定时的视线位置
    /// </summary>
    private Vector3 mScreentPos;

    /// <summary>
    /// 液晶屏分辨率
    /// </summary>
    private Vector3 mStandardScreen;

    /// <summary>
    /// 记录锁定时滑动的误差
    /// </summary>
    private Vector3 mErrorCorrect = Vector3.zero;

    // 最大最小灵敏度
    public float MinSensitivity = 0.4f;
    public float MaxSensitivity = 1f;

    // 迁就半径(单位距离遇到目标后，则会指向目标)
    // 偏离角度小于迁就角度， 则指向该目标，否则丢弃该目标重新选择目标
    public float AffectRadius = 1.0f;

    // 朝向改变速度
    public float MinMoveSpeed = 12.0f;
    public float MaxMoveSpeed = 20.0f;

    // 自动瞄准的容忍角度
    public float MaxAngle = 10.0f;

    public AimingAdjust()
    {
    }

    private void Awake()
    {
        mStandardScreen = new Vector3(Screen.width / 2, Screen.height / 2, 0.5f);
    }

    /// <summary>
    /// 是否正在瞄准目标
    /// </summary>
    public bool IsAimingTarget
    {
        get { return mAimingTarget != null; }
    }

    private Transform _cameraTranform;

    public Transform CameraTranform
    {
        get { return _cameraTranform; }
        set { _cameraTranform = value; }
    }

    private bool Enable()
    {
#if ENABLE_MONO
        float p = 0.0f;
        if (GameBase.PlayerController.EnableAutoAim)
        {
            p = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.CE_AutoAim), 0.0f, 1.0f);
        }
        return p > 0.0f;
#else
        return false;
#endif
    }

    private bool Enable(Vector3 press)
    {
        return !(Mathf.Approximately(press.x, 0) && Mathf.Approximately(press.y, 0));
    }

    private float GetMoveSpeed()
    {
        float speed = Mathf.Clamp(
            ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.CE_AutoAim),
            0.0f, 1.0f);
        return Mathf.Lerp(MinMoveSpeed, MaxMoveSpeed, speed);
    }

    /// <summary>
    /// 清除校正
    /// </summary>
    public void ClearManualAdjust()
    {
        mErrorCorrect = Vector3.zero;
    }

    /// <summary>
    /// 调整视线
    /// </summary>
    /// <param name="input">玩家的视线变化，当角色自己转向时，玩家的视线变化为输入</param>
    /// <param name="deltaTime">时差</param>
    /// <returns>调整后分的视线</returns>
    public Vector3 AdjustView(Vector3 input, float deltaTime)
    {
        if (mAimingTarget != null)
        {
            //如果在UI推动摄像机，则需要处理自动瞄准
            if (Enable())
            {
                //判断自动瞄准是否开启
                if (mRecordMyLook)
                {
                    //相机朝向是否不同
                    if (CameraTranform.rotation != mTargetCamRot)
                    {
                        GameBase.PawnBase target = mAimingTarget as GameBase.PawnBase;
                        if (Enable(input))
                        {
                            //玩家有输入，修正方向
                            myLookForward = CameraTranform.forward;
                            //记录玩家此时的点击，用于后面微调自动瞄准
                            mErrorCorrect += input;
                        }

                        // 根据时间系数来用插值瞄准目标
                        // t = (lerp_time - now) * lerp_speed / step_for_move
                        // * 一般的lerp计算公式
                        float t = (Time.realtimeSinceStartup - mAimStartTime) * GetMoveSpeed() / 200;
                        Quaternion ori = GameGlobals.Player.Entity.PlayerState2.ViewState.Rotation;
                        Quaternion tar = Quaternion.Lerp(CameraTranform.rotation, mTargetCamRot, t);

                        // 当前和之前差的
                        input += tar.eulerAngles - ori.eulerAngles;

                        // clamp in 360 degree
                        // ! 把360度之内摄像机的偏移区分开来，确保不会向左慢慢推过来
                        if (input.x > 180.0f)
                            input.x -= 360.0f;
                        else if (input.x < -180.0f)
                            input.x += 360.0f;
                        if (input.y > 180.0f)
                            input.y -= 360.0f;
                        else if (input.y < -180.0f)
                            input.y += 360.0f;
                    }
                }
#if ENABLE_MONO
                GameBase.PlayerController ct = GameBase.PlayerController.TheController;
                if (ct != null && ct.Viewer != null && ct.Viewer.Weapon != null)
                {
                    if (ct.Viewer.Weapon.GetAimingTarget() == mAimingTarget)
                    {
                        float p = 0.0f;
                        if (GameBase.PlayerController.EnableAutoAim)
                        {
                            p = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.CE_AutoAimSpeed), 0.0f, 1.0f);
                        }
                        input *= Mathf.Lerp(MaxSensitivity, MinSensitivity, p);
                    }
                }
#endif
            }
        }
        return input;
    }

    public void Update()
    {
        GameBase.PlayerController _playerController = GameBase.PlayerController.TheController;
        if (!Enable() || _playerController == null || _playerController.Viewer == null || _playerController.Viewer.Weapon == null)
            return;

        GameBase.WeaponBase local_weapon = _playerController.Viewer.Weapon;

        if (mAimingTarget == null)
        {
            GameBase.PawnBase r = local_weapon.GetAimingTarget() as GameBase.PawnBase;
            if (r != null &&
#if ENABLE_MONO
                !(r is GameAI.AIworldBoss1) && // 时光老人则无法进行锁定
#endif
                !r.IsInvincible())
            {
                Vector3 pos = Camera.main.WorldToScreenPoint(r.GetAutoAimPosition());
                if (pos.z > 0.0f)
                {
                    pos.z = 0.0f;
                    mScreentPos = mStandardScreen - pos;
                    float aim = Mathf.Clamp(
                        ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.CE_AutoAimCorrect),
                        0.1f, 1.0f);
                    mScreentPos = Vector3.Lerp(mScreentPos, Vector3.zero, aim);

                    mAimingTarget = r;
                    // 记录记录我对准目标的人的视线，当我视线偏移它太多，则取消目标
                    Vector3 n = _playerController.MyPawn.GetViewDirection(Vector3.zero);
                    if (Vector3.Angle(myLookForward, n) > MaxAngle)
                    {
                        if (Time.time > mUpdateTime)
                        {
                            myLookForward = CameraTranform.forward;
                            mUpdateTime = Time.time + 1f;
                        }
                    }
                    ClearManualAdjust();
                }
            }
        }
        else
        {
            MonoBehaviour m = local_weapon.GetAimingTarget();
            // 当看向的对象已经发生改变, 取消自动瞄准状态
            if (m != null)
            {
                if (m != mAimingTarget)
                {
                    mAimingTarget = null;
                    ClearManualAdjust();
                }
            }

            // 当自动瞄准仍然是锁定, 需要检查有效距离内怪物是否穿过      
            if (mAimingTarget != null)
            {
                if (Time.time > mKeepAimingTime)
                {
                    mKeepAimingTime = Time.time + 0.25f;
                    // 有无怪物穿插
                    // ! 修改目标生死判断方法
                    GameBase.PawnBase r = mAimingTarget as GameBase.PawnBase;
                    Vector3 view_dir = _playerController.MyPawn.GetViewDirection(Vector3.zero);
                    Vector3 view_pos = _playerController.MyPawn.GetEyePosition();
                    RaycastHit[] cols = Physics.SphereCastAll(view_pos, AffectRadius, view_dir, 50f);
                    bool isVisable = false;
                    if (cols.Length > 0)
                    {
                        foreach (RaycastHit hit in cols)
                        {
                            GameBase.PawnBase hitPawn = EngineUtil.GetComponentInParent<GameBase.PawnBase>(hit.collider.transform);
                            if (hitPawn == r)
                            {
                                if (hitPawn.Dead == false)
                                {
                                    isVisable = true;
                                    break;
                                }
                            }
                        }
                    }

                    // ! 原有判断方法
                    RaycastHit lineHit;
                    if (!isVisable ||
                        (Physics.Linecast(_playerController.MyPawn.GetEyePosition(), r.CenterPosition, out lineHit) &&
                         EngineUtil.GetComponentInParent<GameBase.PawnBase>(lineHit.collider.transform) != r) ||
                        Vector3.Angle(myLookForward, view_dir) > MaxAngle)
                    {
                        mAimingTarget = null;
                        ClearManualAdjust();
                    }
                }
            }
        }

        // 处理锁定状态 
        if (mAimingTarget != null)
        {
            GameBase.PawnBase ax = mAimingTarget as GameBase.PawnBase;
            Vector3 up = Camera.main.WorldToScreenPoint(ax.GetAutoAimPosition());
            if (up.z > 0.0f)
            {
                up.z = 0.0f;
                Vector3 c = Camera.main.ScreenPointToRay(up + mScreentPos).direction;
                Quaternion target = Quaternion.LookRotation(c.normalized);
                target = Quaternion.Euler(target.eulerAngles + mErrorCorrect);
                mTargetCamRot = target;
                mAimStartTime = Time.realtimeSinceStartup;

                float angleDistance = Quaternion.Angle(CameraTranform.rotation, mTargetCamRot);
                if (angleDistance > 0.3f)
                {
                    if (CameraTranform.rotation != mTargetCamRot)
                        mRecordMyLook = true;
                }
            }
            else
            {
                mRecordMyLook = false;
                return;
            }
        }
    }
}
