/*
 * Holds the equipment chooser's scrolling item list and its weapon toggles for the hero and for
 * the mercenary, with a toggle object for each.
 */
using UISystem;
using UnityEngine;

/// <summary>
/// 选择装备界面
/// </summary>
public class ChooseEquipBhvr: UIBehavior
{
    public enum GroupKey
    {
        OnTabClick,
        OnHide,
        OnItemClick
    }

    public EndlessList EndlessItemList;

    public UIToggle[] ChooseWeapon;

    public UIToggle[] ChooseMercenaryWeapon;

    public GameObject HeroToggle;

    public GameObject MercenaryToggle;

}
