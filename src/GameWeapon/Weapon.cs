/*
 * Covers the C4 in three stages: held, dropped and operated. WeaponC4 holds its only fire mode in
 * slot 0; while the fire key is down, each tick flags IsPawnMoved if the owner strays more than
 * 0.1 horizontally from where firing began or stops walking. A dropped WeaponDropC4 attaches a
 * WeaponC4DropOperate in Initialize and links it back. That component tracks the operating pawn
 * and cancels if the pawn dies, moves 0.2 horizontally or stops walking. It destroys the deployed
 * C4 once its state reaches Operated without failure.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameWeapon
{
public class WeaponDropC4 : GameBase.WeaponDrop
{
    WeaponC4DropOperate ms_C4DropOperate;
    float m_fExplodeRange;
    int m_iExplodeDamage;
    bool m_bIsDeployed = false;


    public bool IsDeployed
    {
        get { return m_bIsDeployed; }
        set { m_bIsDeployed = value; }
    }

    public void Update()
    {
    }

    public bool IsCanOperate()
    {
        return IsDeployed;
    }

    void Explode(Vector3 pos)
    {
        // Pawns are collected first and then damaged.
        Dictionary<GameBase.PawnBase, float> PawnList = new Dictionary<GameBase.PawnBase, float>();
        foreach (KeyValuePair<int, GameBase.Actor> act in GameLevel.GetActorList())
        {
            var dis = Vector3.Distance(act.Value.transform.position, pos);
            // Only living pawns strictly inside the item's range are hit.
            if (dis < itemWeapon.Range)
            {
                GameBase.PawnBase pawn = act.Value as GameBase.PawnBase;
                if (pawn != null && !pawn.Dead)
                {
                    PawnList.Add(pawn, dis);
                }
            }
        }

        // One GUID is shared by every hit from this blast.
        long bulletGuid = BulletGUID.GenerateBulletGUID();
        foreach (var item in PawnList)
        {
            GameBase.Pawn attacker = owner ? owner as GameBase.Pawn : null;
            DamageParam dmg = DamageParam.Pop();
            // Damage falls off linearly with distance. Example: Damage 100, Range 10, distance 4
            // and reduction 5 give 100 × 0.6 + 5 = 65.
            dmg.SetParam(pos, Vector3.Normalize(item.Key.Position - pos),
                itemWeapon.Damage * (1.0f - item.Value / itemWeapon.Range) + itemWeapon.DamageReductionValue, AttackerType.Throw,
                attacker, itemWeapon.ItemTypeId, HitBoxPos.FlagBody, 0, bulletGuid, 0, 0);
            GameLevel.GetGamePlay().FireDamage(item.Key, dmg);
            dmg.PushBack();
        }
    }

    // init

    public override void Initialize()
    {
        base.Initialize();
        // Links the operate component back to this drop so it can check IsDeployed and destroy it.
        ms_C4DropOperate = gameObject.AddComponent<WeaponC4DropOperate>();
        ms_C4DropOperate.DropC4 = this;
    }
}

public class WeaponC4DropOperate : SceneNpc
{
    Vector3 m_OperateStartPos;
    GameBase.Pawn m_OperatePawn;
    bool m_bIsMoved = false;
    bool m_bIsOperateFailed = false;
    WeaponDropC4 m_DropC4;

    public WeaponC4DropOperate()
    {
        PlayerOperateTime = 0.0f;
        OperatingTime = 0.0f;
    }

    public bool IsOperateFailed
    {
        get { return m_bIsOperateFailed; }
        set { m_bIsOperateFailed = value; }
    }

    public WeaponDropC4 DropC4
    {
        get { return m_DropC4; }
        set { m_DropC4 = value; }
    }

    public GameBase.Pawn OperatePawn
    {
        get { return m_OperatePawn; }
        set { m_OperatePawn = value; }
    }

    // call when operate complete
    protected override void HandleStateChange(SceneNpcState newState)
    {
        if (State == SceneNpcState.Operated)
        {
            if (!IsOperateFailed)
            {
                if (DropC4 != null)
                {
                    if (DropC4.IsDeployed)
                        DropC4.Destroy();
                }
            }
        }
    }

    public void DoOperate(GameBase.Pawn pawn)
    {
        m_OperatePawn = pawn;
        // The start position becomes the anchor for the 0.2 movement limit in ProcessOperate.
        m_OperateStartPos = m_OperatePawn.Transform.position;
    }

    public void CancelOperate()
    {
        // Returns to Normal and clears the failure flag so a later operation starts clean.
        State = SceneNpcState.Normal;
        IsOperateFailed = false;
    }

    public void Update()
    {
        base.Update();
        ProcessOperate();
    }

    /// <summary>
    /// Returns true only while the state is PlayerOperating, the C4 is deployed and the pawn is
    /// alive, walking and still.
    /// </summary>
    public override bool ProcessOperate()
    {
        if (State != SceneNpcState.PlayerOperating)
        {
            return false;
        }

        if (!DropC4.IsDeployed)
        {
            return false;
        }

        if (m_OperatePawn == null || m_OperatePawn.Dead)
        {
            CancelOperate();
            return false;
        }

        Vector3 distVec = m_OperatePawn.Transform.position - m_OperateStartPos;
        // Height is ignored. Example: a shift of 0.15 sideways and 0.5 up measures 0.15 and
        // passes.
        distVec.y = 0;
        if (distVec.magnitude > 0.20f || m_OperatePawn.MoveParam.phyState != PhysicsState.PHYSICS_WALKING || m_bIsMoved)
        {
            CancelOperate();
            return false;
        }

        return true;
    }
}

public class WeaponC4
    : GameBase.Weapon
{
    bool m_bEnableUINotify = false;
    bool m_bIsHasMovedPawn = false;
    Vector3 m_OriginalPawnPos;
    bool m_bIsPawnMoved = false;

    public bool IsPawnMoved
    {
        get { return m_bIsPawnMoved; }
        set { m_bIsPawnMoved = value; }
    }

    public WeaponC4()
    {
        dropTypeName = WeaponRes.InHand;
    }

    public void OnFireEffect()
    {
        m_bEnableUINotify = false;
    }

    public override void WeaponTick()
    {
        base.WeaponTick();

        if (!m_bEnableUINotify)
        {
            if (FireModeList[0] != null)
            {
                if (FireModeList[0].FireKeepDown)
                {
                    Vector3 distVec = OwnerPawn.Transform.position - m_OriginalPawnPos;
                    float MAX_DIST = 0.1f;
                    distVec.y = 0;
                    // After flagging, the anchor moves to the current position, so later checks
                    // measure from there.
                    if (distVec.magnitude > MAX_DIST || OwnerPawn.MoveParam.phyState != PhysicsState.PHYSICS_WALKING || m_bIsHasMovedPawn)
                    {
                        m_bEnableUINotify = false;
                        m_bIsPawnMoved = true;
                        m_OriginalPawnPos = OwnerPawn.Transform.position;
                    }
                }
            }
        }
    }

    protected override bool BeginFire(int mode, bool skipCheck)
    {

        // Refuses to fire while m_bEnableUINotify is set; OnFireEffect clears it.
        if (true == m_bEnableUINotify)
        {
            return false;
        }
        // Resets the movement flags and anchor before firing, so each press is judged from where
        // it began.
        m_bIsPawnMoved = false;
        m_bIsHasMovedPawn = false;
        m_OriginalPawnPos = OwnerPawn.Transform.position;

        bool result;
        result = base.BeginFire(mode, skipCheck);
        return result;
    }

    protected override void AddTypeSpecificComponents()
    {
        // Only slot 0 is filled, with the C4 fire mode.
        FireModeList[0] = gameObject.AddComponent<Gameplay.C4FireMode>();
        FireModeList[0].Init(this, 0, this.ItemWeapon);
    }

    public override void Destroy()
    {
        base.Destroy();
    }
}

}
