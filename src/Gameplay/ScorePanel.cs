namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using GameBase;
  using UnityEngine;

  /// <summary>
  /// 积分行为
  /// </summary>
  public sealed class ScorePanel : BhvrViewBase<ScorePanel, UISystem.ScoreBhvr>
  {
    /// <summary>
    /// 推送数据等待
    /// </summary>
    private float propagateWaiting = 1.3f;

    /// <summary>
    /// 在上一阶段的积分
    /// </summary>
    private int lastLevelScore = 0;

    /// <summary>
    /// 等级积分
    /// </summary>
    private int newLevelScore = 0;

    /// <summary>
    /// 耗费的时间
    /// </summary>
    private float progressBarDuration = 0;

    /// <summary>
    /// The score changed: the shown score moves on to the current total of the run.
    /// </summary>
    public void RefreshScore()
    {
      lastLevelScore = newLevelScore;
      newLevelScore = GameStatistic.Instance.GetStatData_Int(StatType.EGameGain, StatGainType.EScore);
      progressBarDuration = 0;
    }
  }
} // namespace Gameplay
