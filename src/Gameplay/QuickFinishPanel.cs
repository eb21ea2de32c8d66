/*
 * Sweeps an outland from a quick-finish panel. Open picks the outland and shows the begin state,
 * and both sweep buttons go through Sweep, which checks the remaining entries and the energy
 * before sending one request. Init registers OnSweepAnswer for every PlayerRecordPagePacket. A
 * matching answer records the count and experience, shows the finish state, asks for the outland's
 * entry state and starts ShowSweepResultRoutine. After a delay, that routine sets the buttons from
 * the completion count and ReachLimit, then runs RefreshSweepButtonsRoutine (through LevelUp) and
 * HideSweepResultRoutine side by side. Sweep sets isOneTimeSweeping and the answer clears it.
 */
namespace Gameplay
{
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// 快速任务扫荡Logic
  /// </summary>
  public sealed partial class QuickFinishPanel : BhvrViewBase<QuickFinishPanel, UISystem.QuickFinishBhvr>
  {
    /// <summary>
    /// 扫荡任务的field
    /// </summary>
    private CSVData.OutlandData outlandField;

    /// <summary>
    /// 扫荡中
    /// </summary>
    private bool isOneTimeSweeping = false;

    /// <summary>
    /// 是否自动点击
    /// </summary>
    private bool isAutoClick = false;

    /// <summary>
    /// 是否扫荡过
    /// </summary>
    private bool isHaveSweepEd = false;

    /// <summary>
    /// 场景内经验
    /// </summary>
    private int sceneEXP = 0;

    /// <summary>
    /// 额外的经验
    /// </summary>
    private int extraEXP = 0;

    /// <summary>
    /// 获取额外币数
    /// </summary>
    private int extraMoney = 0;

    /// <summary>
    /// 连续确认
    /// </summary>
    private int consecutiveConfirm = 0;

    /// <summary>
    /// 扫荡的次数
    /// </summary>
    private int sweepTimes = 0;

    /// <summary>
    /// 扫荡序号
    /// </summary>
    private int sweepIndex;

    /// <summary>
    /// 总次数
    /// </summary>
    private int totalTimes;

    /// <summary>
    /// 完成次数
    /// </summary>
    private int finishTimes;

    /// <summary>
    /// 快速扫荡
    /// </summary>
    public IEnumerator ShowSweepResultRoutine()
    {
      // Waits a delay read from ConstantTable, so the finish state set by OnSweepAnswer stays on
      // screen before the result buttons come back.
      yield return new WaitForSeconds(ConstantTable.GetFloat(238623));
      var bound = this.GetBhvr().sweepSuccess.gameObject.GetComponent<SetGameObjectState>();
      if (bound != null)
      {
        bound.SetGameObjectTrue();
      }

      // The buttons return only when the outland has at least one completion; with zero, all three
      // stay hidden. As in Open, the many-times button also needs ReachLimit.
      if (GameContext.Instance.OutlandCompleteTimes(this.outlandField.OutlandId) > 0)
      {
        this.GetBhvr().sweepOneTimeBtn.gameObject.SetActive(true);
        if (GameContext.Instance.ReachLimit)
        {
          this.GetBhvr().sweepManyTimesBtn.gameObject.SetActive(true);
        }
        else
        {
          this.GetBhvr().sweepManyTimesBtn.gameObject.SetActive(false);
        }

        this.GetBhvr().RestBtn.SetActive(true);
      }
      else
      {
        this.GetBhvr().sweepOneTimeBtn.gameObject.SetActive(false);
        this.GetBhvr().sweepManyTimesBtn.gameObject.SetActive(false);
        this.GetBhvr().RestBtn.SetActive(false);
      }

      // Puts the panel back in its begin state with the hide button off, ready for another sweep.
      this.GetBhvr().HideBtn.gameObject.SetActive(false);
      this.GetBhvr().FinishObj.SetActive(false);
      this.GetBhvr().BeginObj.SetActive(true);
      // LevelUp and the coroutine below run at the same time: one restores the Next/Back buttons
      // after its own delay, and the other hides the success mark after 0.7 seconds.
      this.LevelUp();
      CoroutineUtil.StartCoroutine(this.HideSweepResultRoutine()); // 等待连续扫荡
      yield break;
    }

    /// <summary>
    /// 等待连续扫荡
    /// </summary>
    public IEnumerator HideSweepResultRoutine()
    {
      yield return new WaitForSeconds(0.7f);
      // outlandField is checked again because 0.7 seconds have passed; when it is null, no report
      // is asked for.
      if (this.outlandField != null)
      {
        this.GetBhvr().sweepSuccess.gameObject.SetActive(false);
        this.GetBhvr().FinishObj.SetActive(false);
        ChatRequester.RequestSweepReport(this.outlandField.OutlandId);
      }

      yield break;
    }

    /// <summary>
    /// 快速扫荡的角色升级
    /// </summary>
    public IEnumerator RefreshSweepButtonsRoutine()
    {
      // Waits its own configured delay, then turns the success mark off through SetGameObjectState
      // when the object has that component.
      yield return new WaitForSeconds(ConstantTable.GetFloat(238731));
      var bound = this.GetBhvr().sweepSuccess.gameObject.GetComponent<SetGameObjectState>();
      if (bound != null)
      {
        bound.SetGameObjectFalse();
      }

      this.GetBhvr().FinishObj.SetActive(false);
      this.GetBhvr().BeginObj.SetActive(true);

      //// 如果符文数大于1个显示"另两个"按钮
      if (this.GetBhvr().NormalList.Count > 1)
      {
        // Next and Back show only when NormalList has more than one entry; with zero or one
        // entries, both are hidden.
        this.GetBhvr().Next.SetActive(true);
        this.GetBhvr().Back.SetActive(true);
      }
      else
      {
        this.GetBhvr().Next.SetActive(false);
        this.GetBhvr().Back.SetActive(false);
      }

      yield break;
    }

    /// <summary>
    /// 快速扫荡的角色升级: runs RefreshSweepButtonsRoutine.
    /// </summary>
    public void LevelUp()
    {
      CoroutineUtil.StartCoroutine(this.RefreshSweepButtonsRoutine());
    }

    public override void Init()
    {
      base.Init();
      // Registered once, so every PlayerRecordPagePacket reaches OnSweepAnswer whether or not the
      // panel is open; the filtering by outland happens there.
      NetworkDispatcher.GetInstance().Register<PlayerRecordPagePacket>(this.OnSweepAnswer);
    }

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      this.GetBhvr().RegisterMessage(UISystem.QuickFinishBhvr.GroupKey.HideBtn, this.CloseWindow);
      this.GetBhvr().RegisterMessage(UISystem.QuickFinishBhvr.GroupKey.sweepOneTimeBtn, this.OnSweepOneTime);
      this.GetBhvr().RegisterMessage(UISystem.QuickFinishBhvr.GroupKey.sweepManyTimesBtn, this.OnSweepManyTimes);
      this.GetBhvr().RegisterMessage(UISystem.QuickFinishBhvr.GroupKey.RestBtn, this.OnReset);
    }

    /// <summary>
    /// Opens on the outland to sweep, before any sweep.
    /// </summary>
    public void Open(CSVData.OutlandData outland)
    {
      this.outlandField = outland;
      this.isHaveSweepEd = false;
      this.isOneTimeSweeping = false;
      this.consecutiveConfirm = 0;
      this.OpenWindow();
      this.GetBhvr().sweepSuccess.gameObject.SetActive(false);
      this.GetBhvr().FinishObj.SetActive(false);
      this.GetBhvr().BeginObj.SetActive(true);
      this.GetBhvr().sweepOneTimeBtn.gameObject.SetActive(true);
      // The many-times button shows only when ReachLimit holds; OnSweepManyTimes checks the same
      // condition again on click.
      this.GetBhvr().sweepManyTimesBtn.gameObject.SetActive(GameContext.Instance.ReachLimit);
    }

    /// <summary>
    /// Sweeps the outland times times; refused while a sweep is answered, and when today's
    /// entries or the energy are short.
    /// </summary>
    private void Sweep(int times)
    {
      // Only one request may be pending: the flag stays set until a matching OnSweepAnswer clears
      // it, and clicks before then do nothing.
      if (this.isOneTimeSweeping)
      {
        return;
      }
      // Counts the entries left. For example, EnterLimit 5 with 3 completions leaves 2, so
      // Sweep(3) is refused with the entries message and Sweep(2) goes on.
      int restTimes = this.outlandField.EnterLimit - GameContext.Instance.OutlandCompleteTimes(this.outlandField.OutlandId);
      if (times > restTimes)
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_DayCurMapEnterNumEnd));
        return;
      }
      // The energy must cover every time asked for: a CostEnergy of 6 over 2 times needs 12.
      if (GameContext.Instance.GetCoin(ECoinFamily.E_CoinFamily_Energy) < this.outlandField.CostEnergy * times)
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_EnergyShort));
        return;
      }
      // Set before the request so a second click while waiting is dropped; totalTimes keeps the
      // count asked for.
      this.isOneTimeSweeping = true;
      this.totalTimes = times;
      ChatRequester.RequestSweepOutland(this.outlandField.OutlandId, times);
    }

    private void OnSweepOneTime()
    {
      this.Sweep(1);
    }

    /// <summary>
    /// Sweeps all of today's remaining entries at once; only a VIP may.
    /// </summary>
    private void OnSweepManyTimes()
    {
      if (!GameContext.Instance.ReachLimit)
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_VipCanSweepManyTimes));
        return;
      }
      // Asks for all remaining entries, at least one. With 2 left it asks for 2; with 0 left, Max
      // gives 1, which Sweep then refuses with the entries message.
      this.Sweep(System.Math.Max(1, this.outlandField.EnterLimit - GameContext.Instance.OutlandCompleteTimes(this.outlandField.OutlandId)));
    }

    /// <summary>
    /// Buys today's entries again, after the player confirms.
    /// </summary>
    private void OnReset()
    {
      // Copied to a local so the confirm callback resets the outland that was shown when the box
      // opened, even if Open replaces outlandField before the player confirms.
      int outlandId = this.outlandField.OutlandId;
      MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.ST_ResetOutland_ConfirmReset),
        param => ChatRequester.RequestResetOutland(outlandId), null, null));
    }

    /// <summary>
    /// The sweep's answer (Flags the outland, Count the times swept, Score the experience): the
    /// result shows, and the outland's entries today are asked for again.
    /// </summary>
    private void OnSweepAnswer(PlayerRecordPagePacket packet)
    {
      // Answers for another outland, or any that arrive before the first Open, are ignored.
      if (this.outlandField == null || packet.Flags != this.outlandField.OutlandId)
      {
        return;
      }
      this.isOneTimeSweeping = false;
      this.isHaveSweepEd = true;
      // sweepTimes holds this answer's count, while finishTimes adds it to the counts of earlier
      // answers.
      this.sweepTimes = packet.Count;
      this.finishTimes += packet.Count;
      // The packet's Score is cast to int to give the scene experience.
      this.sceneEXP = (int)packet.Score;
      this.GetBhvr().BeginObj.SetActive(false);
      this.GetBhvr().FinishObj.SetActive(true);
      this.GetBhvr().sweepSuccess.gameObject.SetActive(true);
      // Asks again for the outland's entry state (the EnterFuben tag), using the outland id taken
      // from the packet.
      ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.ePlayerInfo_EnterFuben, packet.Flags);
      CoroutineUtil.StartCoroutine(this.ShowSweepResultRoutine());
    }
  }
} // namespace Gameplay
