using UISystem;
using UnityEngine;

/// <summary>
/// Sits on a widget of a window prefab and turns the widget's clicks and presses into messages
/// for the owning UIBehavior: [source, group key, trigger] plus an int or the widget's own
/// GameObject when the prefab asks for a parameter. A press held for longPressTime sends a
/// long-press message, and its release a press message, so holders can repeat an action.
/// </summary>
public class UIMessageTriger : MonoBehaviour
{
    /// <summary>The trigger a handler is registered for; Normal handlers take every message.</summary>
    public enum Trigger
    {
        Normal = 0,
    }

    /// <summary>The input event of the message being sent.</summary>
    public enum EventTrigger
    {
        _onClick,
        _onLongPress,
        _onPress,
    }

    /// <summary>Which of the owner's handler tables the message goes to.</summary>
    public enum ParamType
    {
        None,
        Int,
        GameObject,
    }

    /// <summary>The value of the owning Bhvr's GroupKey member that the handlers are registered under.</summary>
    public int groupKey;
    public ParamType paramType;
    /// <summary>The int sent with ParamType.Int.</summary>
    public int param;
    /// <summary>Seconds a press must be held to count as a long press.</summary>
    public float longPressTime = 0.5f;
    /// <summary>The input event of the message being sent, for handlers that tell them apart.</summary>
    public EventTrigger trigger;

    private bool mPressed;
    private bool mLongPressed;
    private float mPressTime;

    void OnClick()
    {
        // NGUI sends OnClick after the release of a long press too; that press was already answered.
        if (mLongPressed)
        {
            mLongPressed = false;
            return;
        }
        Send(EventTrigger._onClick);
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mPressed = true;
            mLongPressed = false;
            mPressTime = Time.time;
        }
        else
        {
            mPressed = false;
            if (mLongPressed)
            {
                Send(EventTrigger._onPress);
            }
        }
    }

    void Update()
    {
        if (mPressed && !mLongPressed && Time.time - mPressTime >= longPressTime)
        {
            mLongPressed = true;
            Send(EventTrigger._onLongPress);
        }
    }

    private void Send(EventTrigger eventTrigger)
    {
        UIBehavior owner = GetComponentInParent<UIBehavior>();
        if (owner == null)
        {
            return;
        }
        trigger = eventTrigger;
        switch (paramType)
        {
            case ParamType.Int:
                owner.MessageRespondOneParam(new object[] { gameObject, groupKey, (int)Trigger.Normal, param });
                break;
            case ParamType.GameObject:
                owner.MessageRespondObjParam(new object[] { gameObject, groupKey, (int)Trigger.Normal, gameObject });
                break;
            default:
                owner.MessageRespond(new object[] { gameObject, groupKey, (int)Trigger.Normal });
                break;
        }
    }
}
