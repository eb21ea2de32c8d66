namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using UnityEngine;

  /// <summary>
  /// 抢夺符文短信行为
  /// </summary>
  public sealed class RobMessagePanel : BhvrViewBase<RobMessagePanel, UISystem.RobMessageBhvr>
  {
    /// <summary>
    /// 该条短信的uid
    /// </summary>
    public uint messageId;

    /// <summary>
    /// 是否新短信
    /// </summary>
    public bool isNew = false;

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.RobMessageBhvr.GroupKey.OnHide, CloseWindow);
    }

    /// <summary>
    /// Opens on a message a raid left, marked when it is new.
    /// </summary>
    public void ShowMessage(uint id, string text, bool newMessage)
    {
      messageId = id;
      isNew = newMessage;
      OpenWindow();
      UISystem.UITools.FillLabel(GetBhvr().MessageText, text);
      UISystem.UITools.SetActive(GetBhvr().NewFlag, isNew);
    }
  }
} // namespace Gameplay
