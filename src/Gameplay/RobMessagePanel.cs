/*
 * Holds one rob message's id and its new flag for a panel whose only wiring closes the window on
 * the hide message; nothing here reads or changes the two fields.
 */
namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using UnityEngine;

  /// <summary>
  /// 抢夺符文短信行为
  /// </summary>
  public sealed class RobMessagePanel : BhvrViewBase<RobMessagePanel, UISystem.RobMessageBhvr>
  {
    /// <summary>
    /// 该条短信的uid
    /// </summary>
    public uint messageId;

    /// <summary>
    /// 是否新短信
    /// </summary>
    public bool isNew = false;

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.RobMessageBhvr.GroupKey.OnHide, CloseWindow);
    }
  }
} // namespace Gameplay
