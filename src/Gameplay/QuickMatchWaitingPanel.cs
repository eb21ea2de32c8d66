namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// 闯关匹配的行为类
  /// </summary>
  public sealed class QuickMatchWaitingPanel : BhvrViewBase<QuickMatchWaitingPanel, QuickMatchWaitingBhvr>
  {
    /// <summary>
    /// 累计时间（这里不要用时间戳或者utc直接去计算，因为timewaite是不受timescale影响的，所以还是用累计的方法）
    /// 用于纯粹的显示用
    /// </summary>
    private float totalTime;
  }
} // namespace Gameplay
