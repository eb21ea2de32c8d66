/*
 * Drives the rob hall panel. Its buttons send out a ship, collect, search for a target, and open
 * the record and help panels. While the panel is open, Tick redraws the current ship, its rest
 * time and the day's help count every frame.
 */
namespace Gameplay
{
  using UnityEngine;

  /// <summary>
  /// 玩家夺符行为类
  /// </summary>
  public sealed class RobPanel : BhvrViewBase<RobPanel, UISystem.RobBhvr>
  {
    /// <summary>
    /// 倒计时的时间
    /// </summary>
    private float countdownDate = 0;

    /// <summary>
    /// 左边的秒， 右边的秒
    /// </summary>
    private int leftSeconds = 0;

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnHide, CloseWindow);
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnSendShip, OnSendShip);
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnCollect, () => GameContext<AirShipManager>.instance.RequestCollect());
      // Search passes RobAttackPanel's open method as the callback, so a found target opens the
      // attack window.
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnSearch, () => GameContext<AirShipManager>.instance.RequestFindRob(BehaviourLocator<RobAttackPanel, UISystem.RobAttackBhvr>.GetInstance().mRobFindRevangeSucceedEX));
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnRecords, () => BehaviourLocator<RobRecordPanel, UISystem.RobRecordBhvr>.GetInstance().OpenWindow());
      GetBhvr().RegisterMessage(UISystem.RobBhvr.GroupKey.OnHelp, () => BehaviourLocator<RobHelpPanel, UISystem.RobHelpBhvr>.GetInstance().OpenWindow());
    }

    public override void Tick()
    {
      base.Tick();
      if (isActive && GetBhvr() != null)
      {
        // Redrawn on every frame rather than on events, so the rest time counts down without a
        // separate timer.
        Refresh();
      }
    }

    /// <summary>
    /// The airship out now with the seconds it still needs, and the helps asked today.
    /// </summary>
    private void Refresh()
    {
      AirShipManager manager = GameContext<AirShipManager>.instance;
      System.Collections.Generic.List<BaseData.MyAirShipInfo> ships = manager.GetMyAirShips();
      UISystem.RobBhvr bhvr = GetBhvr();
      // Only the first ship from GetMyAirShips is shown; when there is none, both labels are
      // emptied.
      UISystem.UITools.FillLabel(bhvr.ShipName, ships.Count > 0 && ships[0].ShipData != null ? ships[0].ShipData.AirShipName : string.Empty);
      UISystem.UITools.FillLabel(bhvr.RestTime, ships.Count > 0 ? ships[0].GetRestTime().ToString() : string.Empty);
      UISystem.UITools.FillLabel(bhvr.HelpCount, manager.helpCount);
    }

    /// <summary>
    /// Chooses how to send out an airship; while one is out the character is told so.
    /// </summary>
    private void OnSendShip()
    {
      // A ship already out blocks sending another; otherwise the mine type window is where the
      // choice is made.
      if (GameContext<AirShipManager>.instance.GetMyAirShips().Count > 0)
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_AirShipOpening));
        return;
      }
      BehaviourLocator<MineTypeWindow, UISystem.MineTypeBhvr>.GetInstance().OpenWindow();
    }
  }
} // namespace Gameplay
