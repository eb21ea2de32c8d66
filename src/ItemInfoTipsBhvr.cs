/*
 * Holds an item tips popup: separate detail controls for equipment, armor and props, three jump
 * entries and a shop button, with four event keys.
 */
using UnityEngine;
using UISystem;
public class ItemInfoTipsBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        OnGotoClick,
        OnShowWindow,
        OnJumpShop,
    }

    /// <summary>
    /// EquipCtrl and ArmorCtrl share one type, while PropCtrl uses ItemLvlupCailiao.
    /// </summary>
    public EquipAttrNoModel EquipCtrl;
    public EquipAttrNoModel ArmorCtrl;
    public ItemLvlupCailiao PropCtrl;
    /// <summary>
    /// These are three fixed slots rather than an array, so a fourth jump entry needs a new field.
    /// </summary>
    public ItemInfoTipsGotoItem JumpItem1;
    public ItemInfoTipsGotoItem JumpItem2;
    public ItemInfoTipsGotoItem JumpItem3;
    public GameObject JumpShopBtn;
}
