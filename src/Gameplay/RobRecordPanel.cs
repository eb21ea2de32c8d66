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
  }
} // namespace Gameplay
