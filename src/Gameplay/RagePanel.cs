namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using GameAI;
  using GameBase;
  using UnityEngine;

  /// <summary>
  /// AI线条的行为类
  /// </summary>
  public sealed class RagePanel : BhvrViewBase<RagePanel, UISystem.RageBhvr>
  {
  }
} // namespace Gameplay
