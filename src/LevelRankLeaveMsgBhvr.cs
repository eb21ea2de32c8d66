/*
 * Holds the UIInput for typing a message, with keys to submit it and to hide the window.
 */
using UnityEngine;
public class LevelRankLeaveMsgBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnSubmitLeaveMsg,
        OnHide,
    }
    public UIInput MessageInput;
}
