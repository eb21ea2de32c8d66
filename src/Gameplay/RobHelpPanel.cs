namespace Gameplay
{
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// 夺符求助界面Logic
  /// </summary>
  public sealed class RobHelpPanel : BhvrViewBase<RobHelpPanel, UISystem.RobHelpBhvr>
  {
    /// <summary>
    /// 添加列表长度缓存的uid
    /// </summary>
    public List<uint> helperIds = new List<uint>();

    /// <summary>
    /// 列表长度缓存
    /// </summary>
    public List<RobHelpItem> helpItems = new List<RobHelpItem>();

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.RobHelpBhvr.GroupKey.OnHide, CloseWindow);
      GetBhvr().RegisterMessage(UISystem.RobHelpBhvr.GroupKey.OnAskHelp, () => GameContext<AirShipManager>.instance.RequestHelp());
    }

    /// <summary>
    /// Opens on the helps asked today and the characters who agreed to defend the airship.
    /// </summary>
    public override void OpenWindow()
    {
      base.OpenWindow();
      AirShipManager manager = GameContext<AirShipManager>.instance;
      UISystem.RobHelpBhvr bhvr = GetBhvr();
      UISystem.UITools.FillLabel(bhvr.HelpCount, manager.helpCount);
      helperIds = manager.GetHelperIds();
      for (int i = 0; i < helperIds.Count; i++)
      {
        if (i == helpItems.Count)
        {
          helpItems.Add(NGUITools.AddChild(bhvr.HelperGrid.gameObject, bhvr.HelpItemPrefab.gameObject).GetComponent<RobHelpItem>());
        }
        BaseData.PlayerFullInfo info = GameContext.GetInstance().GetCharInfo(helperIds[i], null);
        UISystem.UITools.FillLabel(helpItems[i].NameLabel, info != null ? info.mCName : string.Empty);
      }
      for (int i = 0; i < helpItems.Count; i++)
      {
        helpItems[i].gameObject.SetActive(i < helperIds.Count);
      }
      bhvr.HelperGrid.Reposition();
    }

    /// <summary>
    /// While open, shows the helps asked today, which a help asked's answer raises.
    /// </summary>
    public override void Tick()
    {
      base.Tick();
      if (isActive && GetBhvr() != null)
      {
        UISystem.UITools.FillLabel(GetBhvr().HelpCount, GameContext<AirShipManager>.instance.helpCount);
      }
    }
  }
} // namespace Gameplay
