using UnityEngine;
using UISystem;

/// <summary>
/// The widgets of the SignInPanel window's prefab.
/// </summary>
public class SignInBhvr : UIBehavior
{
    /// <summary>The sign button: signs today in.</summary>
    public enum GroupKey
    {
        SignToday
    }

    /// <summary>The tip shown over the day item; moved to that day's TipPosition.</summary>
    public GameObject Tip;
    public Transform[] TipPosition;
    public SignInDayItemCtrl itemInfo;
}
