namespace Gameplay
{
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// 设置界面
  /// </summary>
  public sealed class ScreenBloodPanel : BhvrViewBase<ScreenBloodPanel, UISystem.ScreenBloodBhvr>
  {
    /// <summary>
    /// 血渍效果的集合
    /// </summary>
    private List<BloodEffectItem> bloodEffects = new List<BloodEffectItem>();

    /// <summary>
    /// 资源类型，受伤和吐血
    /// </summary>
    public enum BloodType
    {
      /// <summary>
      /// 受伤
      /// </summary>
      InjuredBlood,

      /// <summary>
      /// 吐血
      /// </summary>
      SpitBlood,

      /// <summary>
      /// 挂彩
      /// </summary>
      Scratch,

      /// <summary>
      /// 个数
      /// </summary>
      Count
    }

    /// <summary>
    /// 资源类型 红血，绿血，抓痕
    /// </summary>
    public enum BloodResType
    {
      /// <summary>
      /// 红血
      /// </summary>
      RedBlood,

      /// <summary>
      /// 绿血
      /// </summary>
      GreenBlood,

      /// <summary>
      /// 抓痕
      /// </summary>
      Scratch,

      /// <summary>
      /// 次数
      /// </summary>
      Count
    }
  } // class ScreenBloodPanel
} // namespace Gameplay
