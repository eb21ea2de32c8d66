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
  }
} // namespace Gameplay
