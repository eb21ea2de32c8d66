namespace Gameplay
{
  using System.Collections.Generic;
  using GameAI;
  using GameBase;
  using UnityEngine;

  /// <summary>
  /// 场景面板名字
  /// </summary>
  public sealed class ScenePlayerNamePanel : BhvrViewBase<ScenePlayerNamePanel, UISystem.ScenePlayerNameBhvr>
  {
    /// <summary>
    /// The set value time.
    /// </summary>
    private const float SetValueTime = 0.02f;

    /// <summary>
    /// 计时器
    /// </summary>
    private float timing;

    /// <summary>
    /// 上弹interface
    /// </summary>
    private Dictionary<AIPawn, ReloadUI> reloadsUI = new Dictionary<AIPawn, ReloadUI>();

    /// <summary>
    /// 技能interface
    /// </summary>
    private Dictionary<AIPawn, SkillUI> skillUI = new Dictionary<AIPawn, SkillUI>();

    /// <summary>
    /// 移除的buff的集合
    /// </summary>
    private List<AIPawn> removeBuffs = new List<AIPawn>();

    /// <summary>
    /// skillUI
    /// </summary>
    private sealed class SkillUI
    {
      /// <summary>
      /// 面板
      /// </summary>
      public UIPanel panel;

      /// <summary>
      /// 动画
      /// </summary>
      public UIPlayTween animBtn;

      /// <summary>
      /// 技能
      /// </summary>
      public GameAI.ICastSkillIndicator interfaceSkill;

      /// <summary>
      /// 是否在释放中
      /// </summary>
      public bool isCasting = false;
    }

    /// <summary>
    /// The reload u.
    /// </summary>
    private struct ReloadUI
    {
      /// <summary>
      /// 面板
      /// </summary>
      public UIPanel panel;

      /// <summary>
      /// 滑动条
      /// </summary>
      public UISlider slider;

      /// <summary>
      /// 如何换弹
      /// </summary>
      public GameAI.IReloadAmmoIndicator interfaceReload;
    }
  } // class ScenePlayerNamePanel
} // namespace Gameplay
