namespace Gameplay
{
  using UnityEngine;

  /// <summary>
  /// 玩家复活界面Logic
  /// </summary>
  public sealed class RevivePanel : BhvrViewBase<RevivePanel, UISystem.ReviveBhvr>
  {
    /// <summary>
    /// 样式
    /// </summary>
    private UIStyle uiStyle;

    /// <summary>
    /// 死亡的类型
    /// </summary>
    public GameBase.DieType dieType;

    /// <summary>
    /// 复活界面的复活类型是玩家还是玩法目标
    /// </summary>
    private ReviveType reviveType;

    /// <summary>
    /// 回调事件
    /// </summary>
    private OnRevieve onRevieve;

    /// <summary>
    /// UI样式
    /// </summary>
    public enum UIStyle
    {
      /// <summary>
      /// 普通样式
      /// </summary>
      NORMAL,

      /// <summary>
      /// 切磋样式
      /// </summary>
      TRAIN,

      /// <summary>
      /// 无限塔
      /// </summary>
      SHIP,

      /// <summary>
      /// count
      /// </summary>
      Count
    }

    /// <summary>
    /// 复活类型
    /// </summary>
    public enum ReviveType
    {
      /// <summary>
      /// The palyer.
      /// </summary>
      Normal = 0,

      /// <summary>
      /// playregtarget
      /// </summary>
      Counter,

      /// <summary>The player's own death: the player revives (Normal).</summary>
      SELF_REVIVE = Normal,

      /// <summary>A target's time-up: the target goes on (Counter).</summary>
      TEAM_REVIVE = Counter
    }

    /// <summary>
    /// 表示一个复活事件 type表明复活的角色类型，否则为是玩家  revived 表示是否真正复活，如果否则表示死亡处理
    /// </summary>
    public delegate void OnRevieve(ReviveType type, bool revived);

      /// <summary>
      /// Offers the revive in the style; the player's answer (revive or give up) closes the panel and
      /// is passed to onRevieve.
      /// </summary>
      public void ShowRevive(ReviveType reviveType, OnRevieve onRevieve, UIStyle uiStyle, GameBase.DieType dieType)
      {
          this.reviveType = reviveType;
          this.onRevieve = onRevieve;
          this.uiStyle = uiStyle;
          this.dieType = dieType;
          UISystem.ReviveBhvr bhvr = GetBhvr();
          if (bhvr != null)
          {
              for (int i = 0; i < bhvr.StyleObjs.Length; i++)
              {
                  UISystem.UITools.SetActive(bhvr.StyleObjs[i], i == (int)uiStyle);
              }
          }
          OpenWindow();
      }

      public override void AddBehaviour(UISystem.UIBehavior bhvr)
      {
          base.AddBehaviour(bhvr);
          GetBhvr().RegisterMessage(UISystem.ReviveBhvr.GroupKey.OnRevive, OnRevive);
          GetBhvr().RegisterMessage(UISystem.ReviveBhvr.GroupKey.OnGiveUp, OnGiveUp);
      }

      private void OnRevive()
      {
          Answer(true);
      }

      private void OnGiveUp()
      {
          Answer(false);
      }

      private void Answer(bool revived)
      {
          CloseWindow();
          OnRevieve callback = this.onRevieve;
          this.onRevieve = null;
          if (callback != null)
          {
              callback(this.reviveType, revived);
          }
      }
  }
} // namespace Gameplay
