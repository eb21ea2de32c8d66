// Stand-in for the NGUI widget library (the game's modified copy): controls keep their state; a click
// reaches them as SendMessage("OnClick"), as NGUI's camera sends it. Toggles in one group switch each
// other off, UIButtonMessage forwards its trigger to its target, UIPlayTween starts its target's tweens.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    [SerializeField] bool mIsEnabled = true;

    // A disabled button stops taking clicks: its collider is switched off with it.
    public bool isEnabled
    {
        get { return mIsEnabled && enabled; }
        set
        {
            mIsEnabled = value;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> s_Active = new List<UIToggle>();

    public int group;
    public bool optionCanBeNone;
    [SerializeField] bool mValue;

    public bool value
    {
        get { return mValue; }
        // Setting the value here only switches group partners off. NGUI's UIToggle also fires its
        // onChange delegates and shows or hides its checkmark.
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in s_Active.ToArray())
                {
                    if (other != this && other.group == group && other.mValue) other.mValue = false;
                }
            }
        }
    }

    void OnEnable() { s_Active.Add(this); }
    void OnDisable() { s_Active.Remove(this); }

    void OnClick()
    {
        if (group != 0 && mValue && !optionCanBeNone) return;
        value = !mValue;
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public UIWidget backgroundWidget;
    public UIWidget foregroundWidget;

    /// <summary>
    /// The value is only stored, clamped to 0..1. NGUI's slider also resizes its foreground widget
    /// and fires onChange.
    /// </summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue;
    [SerializeField] float mBarSize = 1f;

    public float alpha { get; set; } = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
    public float barSize { get { return mBarSize; } set { mBarSize = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = string.Empty;

    public string value { get { return mValue; } set { mValue = value ?? string.Empty; } }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    /// <summary>A second message, sent with customParam as its argument (the game's addition).</summary>
    public string customParamFunctionName;
    public int customParam;

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }

    void OnPress(bool isPressed)
    {
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
    }

    void OnHover(bool isOver)
    {
        if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send();
    }

    void Send()
    {
        GameObject receiver = target != null ? target : gameObject;
        if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        if (!string.IsNullOrEmpty(customParamFunctionName)) receiver.SendMessage(customParamFunctionName, customParam, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;

    void OnClick() { if (trigger == AnimationOrTween.Trigger.OnClick) Play(); }

    void OnPress(bool isPressed)
    {
        if (trigger == AnimationOrTween.Trigger.OnPress || (isPressed ? trigger == AnimationOrTween.Trigger.OnPressTrue : trigger == AnimationOrTween.Trigger.OnPressFalse)) Play();
    }

    /// <summary>
    /// Every tween under the target restarts from its beginning. NGUI's UIPlayTween filters them by
    /// tweenGroup and plays them in its configured direction.
    /// </summary>
    void Play()
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        go.SetActive(true);
        foreach (UITweener tween in go.GetComponentsInChildren<UITweener>(true))
        {
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;

    // Shows the current language's text for the key on this object's label.
    public void Refresh()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
    }

    void Start() { Refresh(); }
    void OnLocalize() { Refresh(); }
}
