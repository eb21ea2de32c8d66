/*
 * Holds a mercenary info screen's widgets: the info item, weapon boxes, VIP locks, attack and
 * defense labels, head icons, and the toggles and colliders that drive its views. Its GroupKey has
 * eleven values covering view changes, change, exchange and enhance clicks, a VIP hint, hiding,
 * equip group change and image show.
 */
using System.Collections.Generic;
using UnityEngine;
public class MercenaryInfoBhvr : UISystem.UIBehavior
{
    /// <summary>
    /// No values are pinned, so they run from 0 to 10 in this order. For example, OnHide is 8, and
    /// inserting a key before it shifts every later value.
    /// </summary>
    public enum GroupKey
    {
        OnMercenaryViewChange,
        OnChangeMercenaryClick,
        OnEnhanceMercenaryClick,
        OnWeaponViewChange,
        OnChangeWeaponClick,
        OnExchangeWeaponClick,
        OnEnhanceWeaponClick,
        OnHintVip,
        OnHide,
        OnChangeEquipGroup,
        ChangeImageShow,
    }

    public MercenaryInfoItem MercenaryInfo;
    public GameObject[] VIPGridLock;
    public GameObject[] VipObj;
    public GameObject Tip;
    public GameObject RetTip;
    public GameObject EquipStarUpTip;
    public GameObject MercenaryUpLabel;
    public GameObject MercenaryChangeLabel;
    public GameObject FakeIcon;
    public GameObject MercenarySkill;
    public GameObject[] PlayerWeapon;
    public GameObject PowerPanel;
    public UILabel Attack;
    public UILabel Defense;
    public GameObject[] CharacterType;
    /// <summary>
    /// HeadIcon is a List, while the other groups here are arrays. Both index from zero.
    /// </summary>
    public List<UISprite> HeadIcon;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public EquipInfoBoxs[] WeaponInfoBox;
    public UIToggle MainCheckBox;
    public UIToggle MercenaryCheckBox;
    /// <summary>
    /// Buttons are BoxColliders. NGUI takes clicks through colliders, so disabling one blocks input
    /// to that button.
    /// </summary>
    public BoxCollider[] Buttons;
    public GameObject[] mercenaryTip;
}
