/*
 * Holds the CD key screen's text input along with its hide and submit actions.
 */
using UISystem;
using UnityEngine;

/// <summary>
///     CD Key
/// </summary>
public class CDKeyBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        OnClickSubmit
    }

    public UIInput KeyInput;
}
