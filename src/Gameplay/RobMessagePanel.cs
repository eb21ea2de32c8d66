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
  }
} // namespace Gameplay
