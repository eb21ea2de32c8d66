namespace Gameplay
{
  using System;
  using UnityEngine;

    /// <summary>
    /// 玩家夺符行为类
    /// </summary>
    public sealed class RobAttackPanel : BhvrViewBase<RobAttackPanel, UISystem.RobAttackBhvr>
    {
    /// <summary>
    /// 攻击消耗
    /// </summary>
    public int attackCost = 129;

    /// <summary>
    /// 左边的开始时间的秒
    /// </summary>
    private DateTime sameAttackDateBegin = DateTime.UtcNow;

    /// <summary>
    /// 左边的时间
    /// </summary>
    private float leftSeconds2 = 0;

    /// <summary>
    /// 右边的倒计跳时间
    /// </summary>
    private int showSeconds = 0;

    /// <summary>
    /// The search for the airship to take revenge on found it: the attack window opens on it.
    /// </summary>
    public void mRobFindRevangeSucceedEX()
    {
        OpenWindow();
    }

    /// <summary>
    /// The airship shown now; the window shows another once a new one is found.
    /// </summary>
    private SAirShipInfo shownShip;

    public override void Init()
    {
        base.Init();
        NetworkDispatcher.GetInstance().Register<PlayerActivityPacket>(OnExitAnswer);
    }

    /// <summary>
    /// The server's answer to a level's exit report (Time the outland): a raid's end has been
    /// settled (its reward given, its records written), so back to the hall.
    /// </summary>
    private void OnExitAnswer(PlayerActivityPacket packet)
    {
        CSVData.OutlandData outland = CSVData.Outland.Instance.GetOutlandDataById((int)packet.Time);
        if (outland != null && outland.MapType == EOutlandType.EOutlandType_Rob)
        {
            GameFlow.ReturnToHall();
        }
    }

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
        base.AddBehaviour(bhvr);
        GetBhvr().RegisterMessage(UISystem.RobAttackBhvr.GroupKey.OnHide, CloseWindow);
        GetBhvr().RegisterMessage(UISystem.RobAttackBhvr.GroupKey.OnAttack, OnAttack);
        GetBhvr().RegisterMessage(UISystem.RobAttackBhvr.GroupKey.OnChange, () => GameContext<AirShipManager>.instance.RequestFindRob(mRobFindRevangeSucceedEX));
    }

    public override void Tick()
    {
        base.Tick();
        AirShipManager manager = GameContext<AirShipManager>.instance;
        if (isActive && GetBhvr() != null && manager != null && manager.FoundShip != shownShip)
        {
            Refresh(manager.FoundShip);
        }
    }

    /// <summary>
    /// The airship found: its owner (a table name for a ship with no character; a character not
    /// known yet is asked for and shown once its info has come), ship, power and reward.
    /// </summary>
    private void Refresh(SAirShipInfo ship)
    {
        shownShip = ship;
        UISystem.RobAttackBhvr bhvr = GetBhvr();
        string name = null;
        if (ship.mCid == 0)
        {
            name = CSVData.RoleNameCsv.Instance.GetNameById(ship.mNameIndex);
        }
        else if (GameContext.GetInstance().GetCharInfo(ship.mCid, cid => Refresh(shownShip)) != null)
        {
            name = GameContext.GetInstance().GetCharInfo(ship.mCid, null).mCName;
        }
        CSVData.AirShipData shipData = CSVData.AirShipTemplateCsv.Instance.GetShipDataByType((global::EAirShipType)ship.mAirType);
        UISystem.UITools.FillLabel(bhvr.EnemyName, name);
        UISystem.UITools.FillLabel(bhvr.ShipName, shipData != null ? shipData.AirShipName : string.Empty);
        UISystem.UITools.FillLabel(bhvr.EnemyPower, ship.mPowerEx);
        UISystem.UITools.FillLabel(bhvr.AwardCount, ship.mAwardCount);
    }

    /// <summary>
    /// Attacks the airship found: begins the raid level of its ship type.
    /// </summary>
    private void OnAttack()
    {
        SAirShipInfo ship = GameContext<AirShipManager>.instance.FoundShip;
        if (ship == null)
        {
            return;
        }
        CSVData.OutlandData data = CSVData.Outland.Instance.GetOutlandDataList(EOutlandType.Rob).Find(o => o.AirShipType == ship.mAirType);
        if (data == null)
        {
            return;
        }
        GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
        param.OutlandId = data.OutlandId;
        param.MainCid = GameContext.GetInstance().Cid;
        CloseWindow();
        GameFlow.GoToNextBattle(param);
    }
    }
} // namespace Gameplay
