namespace Gameplay
{
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using UnityEngine;

  /// <summary>
  /// 夺符记录界面行为类
  /// </summary>
  public sealed partial class RobRecordPanel : BhvrViewBase<RobRecordPanel, UISystem.RobRecordBhvr>
  {
    /// <summary>
    /// 点击的标签
    /// </summary>
    public AirShipManager.MyClickTab recordTab;

    /// <summary>
    /// 等待一帧后检查记录标签
    /// </summary>
    public IEnumerator RecordCheckRoutine()
    {
      // Waits until the end of the frame so the checkbox states are settled before they are read.
      yield return new WaitForEndOfFrame();
      var checkboxes = this.GetBhvr().RecordCheckbox;
      // If the configured checkbox is already checked, the tab is selected directly; otherwise the
      // checkbox is sent a message instead.
      if (checkboxes[ConstantTable.GetInt(238791)].value)
      {
        this.OnSelectTab(ConstantTable.GetInt(238795));
      }
      else
      {
        UISystem.UITools.SendMessage(
          checkboxes[ConstantTable.GetInt(238799)].gameObject,
          StringTable.Get(41833),
          SendMessageOptions.DontRequireReceiver);
      }

      // Records and tab state are refreshed on both branches.
      this.RefreshRecords();
      this.UpdateTabState();
    }

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      this.GetBhvr().RegisterMessage(UISystem.RobRecordBhvr.GroupKey.OnHide, CloseWindow);
      this.GetBhvr().RegisterMessageOneMessage(UISystem.RobRecordBhvr.GroupKey.OnSelectTab, OnSelectTab);
    }

    /// <summary>
    /// Opens on the tab whose checkbox is checked once the frame has settled.
    /// </summary>
    public override void OpenWindow()
    {
      base.OpenWindow();
      CoroutineUtil.StartCoroutine(this.RecordCheckRoutine());
    }

    /// <summary>
    /// Lists the attack or the defence records.
    /// </summary>
    private void ShowRecords(bool attack)
    {
      if (win != null)
      {
        this.GetBhvr().RecordList.SetData(GameContext<AirShipManager>.instance.GetRecords(attack).ConvertAll(r => (IEndlessDataProvider)r));
      }
    }

    /// <summary>
    /// Whether the panel is open.
    /// </summary>
    public bool IsForeground()
    {
      return isActive;
    }

    /// <summary>
    /// Selects a record tab (0 attack records, 1 defence records) and shows its records.
    /// </summary>
    public void OnSelectTab(int tab)
    {
      recordTab = (AirShipManager.MyClickTab)tab;
      RefreshRecords();
    }

    /// <summary>
    /// Shows the records of the selected tab again.
    /// </summary>
    public void RefreshRecords()
    {
      if (recordTab == 0)
      {
        mRobAttackRecordInfoEX();
      }
      else
      {
        mRobDefenseRecordInfoEX();
      }
    }

    /// <summary>
    /// The attack records changed: the attack tab is the one shown.
    /// </summary>
    public void mRobAttackRecordInfoEX()
    {
      recordTab = 0;
      UpdateTabState();
      ShowRecords(true);
    }

    /// <summary>
    /// The defence records changed: the defence tab is the one shown.
    /// </summary>
    public void mRobDefenseRecordInfoEX()
    {
      recordTab = (AirShipManager.MyClickTab)1;
      UpdateTabState();
      ShowRecords(false);
    }

    /// <summary>
    /// Checks the checkbox of the selected tab and clears the others.
    /// </summary>
    public void UpdateTabState()
    {
      if (win == null)
      {
        return;
      }
      UIToggle[] checkboxes = this.GetBhvr().RecordCheckbox;
      for (int i = 0; i < checkboxes.Length; i++)
      {
        checkboxes[i].value = i == (int)recordTab;
      }
    }
  }
} // namespace Gameplay
