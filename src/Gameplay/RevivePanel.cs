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
      Nomal,

      /// <summary>
      /// 切磋样式
      /// </summary>
      Pk,

      /// <summary>
      /// 无限塔
      /// </summary>
      Endless,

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
      Palyer = 0,

      /// <summary>
      /// playregtarget
      /// </summary>
      GamePlayTarget
    }

    /// <summary>
    /// 表示一个复活事件 type表明复活的角色类型，否则为是玩家  revived 表示是否真正复活，如果否则表示死亡处理
    /// </summary>
    public delegate void OnRevieve(ReviveType type, bool revived);
  }
} // namespace Gameplay
