/*
 * Holds the weapon comparison screen's widgets: a current-level toggle, filled and unfilled button
 * colliders, arrays of up and down markers, and left and right WeaponConpareInfoWin panels with
 * their attribute objects.
 */
using UISystem;
using UnityEngine;

public class EquipCompareBhvr : UIBehavior
{
    public enum GroupKey
    {
        CurrentLevelCompareBtn,
        FullLevelCompareBtn,
        HideBtn
    }

    public UIToggle CurrentLevelButton;

    public BoxCollider IsFillButton;

    public BoxCollider NoFillButton;

    public GameObject[] IsUp;

    public GameObject[] IsDown;

    public WeaponConpareInfoWin leftWin;

    public WeaponConpareInfoWin rightWin;

    public GameObject goLeftWeaponAttribute;
    public GameObject goRightWeaponAttribute;
}
