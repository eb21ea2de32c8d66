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
  }
} // namespace Gameplay
