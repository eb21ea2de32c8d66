/*
 * Holds the component upgrade screen's references. These are the component items and icon, the
 * before-upgrade attribute control, material items and cost label, and the auto-upgrade mask. They
 * also include effect positions and the sound object, the level-up buttons and post-show toggle, a
 * list control, three jump items, and the jump-shop object with its icon, color, name and count
 * widgets.
 */
using UnityEngine;
using UISystem;

public class EquipCompUpBhvr : UIBehavior
{
    public EquipCompUpItem[] Components;

    public UISprite Icon;

    public EquipEnhanceAttrCtrl AttrBefore;

    public GameObject IsMaxLevelObj;

    public EquipCompUpMaterialItem[] Materials;

    public UILabel CompUpCost;

    public GameObject AutoLevelUpMask;

    public GameObject[] EffectPosition;

    public GameObject EffectLevelUpPos;

    public GameObject EffectSound;

    public UIToggle OnPostShowAnim;
    public UIButton LevelUPBtn;
    public UIButton OneLevelUpBtn;

    public ListOfTableAndGrid ListCtrl;

 

    public ItemInfoTipsGotoItem JumpItem1;
    public ItemInfoTipsGotoItem JumpItem2;
    public ItemInfoTipsGotoItem JumpItem3;

    public GameObject JumpShopObj;
    public GameObject[] SelectObj;

    public UISprite JumpObjIcon;
    public UISprite JumpObjColor;
    public UILabel JumpObjName;
    public UILabel JumpObjCount;

    public enum GroupKey
    {
        OnLevelUpClick,
        OnTabClick,
        OnHide,
        OnAutoLevelUpClick,
        OnCompTipsClick,
        OnJumpClick,
        OnGotoClick,
        OnJumpShop,
        OnClickCompLevelUpClick
    };
}
