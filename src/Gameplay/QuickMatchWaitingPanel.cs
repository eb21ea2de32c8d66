namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using UISystem;
  using UnityEngine;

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

    public override void AddBehaviour(UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      // Cancelling leaves the quick match.
      GetBhvr().RegisterMessage(QuickMatchWaitingBhvr.GroupKey.OnCancel, () => GameContext.GetInstance().GetPvp().OnPrepareWinClose());
    }

    /// <summary>Opens the wait from zero.</summary>
    public void Show()
    {
      totalTime = 0f;
      OpenWindow();
    }

    /// <summary>The server's news of the wait: the players found so far.</summary>
    public void ShowWait(int playerCount, uint secondsLeft)
    {
      UITools.FillLabel(GetBhvr().CountText, playerCount);
    }

    /// <summary>Counts the time waited while the panel is open.</summary>
    public override void Tick()
    {
      base.Tick();
      if (isActive)
      {
        totalTime += Time.deltaTime;
        UITools.FillLabel(GetBhvr().TimeText, (int)totalTime);
      }
    }
  }
} // namespace Gameplay
