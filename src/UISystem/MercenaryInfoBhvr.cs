using System.Collections.Generic;
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using UnityEngine;
using GameLogic;
using GameCore;
using UISystem;
using Protocol;

using GameResource;

namespace UISystem
{
/// <summary>
/// Field groups with parallel arrays such as VIPGridLock and VipObj are expected to match by index.
/// </summary>
public class MercenaryInfoBhvr : UIBehavior {


    #region Attr
    /// <summary>
    /// 佣兵属性
    /// </summary>
	public MercenaryInfoItem MercenaryInfo;
    /// <summary>
    /// vip未解锁状态图标
    /// </summary>
    public GameObject[] VIPGridLock;
    /// <summary>
    /// vip显示物体
    /// </summary>
    public GameObject[] VipObj;
    /// <summary>
    /// 提示佣兵是否可以换装的图标
    /// </summary>
    public GameObject Tip;

    /// <summary>
    /// 提示佣兵是否可以升级的图标
    /// </summary>
    public GameObject RetTip;

    /// <summary>
    /// 提示装备是否可以升星的图标
    /// </summary>
    public GameObject EquipStarUpTip;

    /// <summary>
    /// 用于切换Label
    /// </summary>
    public GameObject MercenaryUpLabel;
    /// <summary>
    /// 佣兵换装切换label
    /// </summary>
    public GameObject MercenaryChangeLabel;
    /// <summary>
    /// 上方显示佣兵信息的icon
    /// </summary>
    public GameObject FakeIcon;

    /// <summary>
    /// 佣兵技能
    /// </summary>
    public GameObject MercenarySkill;

    /// <summary>
    /// 玩家武器
    /// </summary>
   
    public GameObject[] PlayerWeapon;

    /// <summary>
    /// 战斗力属性
    /// </summary>
    public GameObject PowerPanel;

    /// <summary>
    /// 攻击
    /// </summary>
    public UILabel Attack;
    /// <summary>
    /// 防御
    /// </summary>
    public UILabel Defense;
    /// <summary>
    /// 角色类型
    /// </summary>
    public GameObject[] CharacterType;
    /// <summary>
    /// 头像
    /// 
    /// </summary>
    public List<UISprite> HeadIcon;
    /// <summary>
    /// 佣兵名
    /// </summary>
    public UILabel HeroName;
    /// <summary>
    /// 佣兵等级
    /// </summary>
    public UILabel HeroLevel;

    public EquipInfoBoxs[] WeaponInfoBox;
    /// <summary>
    /// 换武器的勾
    /// </summary>
    public UIToggle MainCheckBox;


    /// <summary>
    /// 列表式 tab世界
    /// </summary>
    public UIToggle MercenaryCheckBox;

    /// <summary>
    /// 武器栏锁
    /// </summary>
    public BoxCollider[] Buttons;
    /// <summary>
    /// 列表式佣兵tab页的右上角感叹号
    /// </summary>
    public GameObject[] mercenaryTip;
    #endregion
    #region Const

	/// <summary>
	/// OnHide is pinned to 8 and the two members after it take 9 and 10.
	/// </summary>
	public enum GroupKey : int
	{
		/// <summary>
		/// 佣兵，武器切换的Key
		/// </summary>
		OnTabChange	= 0,

		/// <summary>
		/// 佣兵的Key
		/// </summary>
		OnChangeMercenaryClick = 1,

		/// <summary>
		/// 优化佣兵的Key
		/// </summary>
		OnEnhanceMercenaryClick = 2,

		/// <summary>
		/// 武器切换的Key
		/// </summary>
		OnWeaponViewChange = 3,

		/// <summary>
		/// 更换武器的Key
		/// </summary>
		OnChangeWeaponClick = 4,

		/// <summary>
		/// 交换武器的Key
		/// </summary>
		OnExchangeWeaponClick = 5,

		/// <summary>
		/// 武器优化的Key
		/// </summary>
		OnEnhanceWeaponClick = 6,
        /// <summary>
        /// 提示VIP相关信息的
        /// </summary>
		OnHintVip = 7,

        OnHide = 8,
        /// <summary>
        /// 切换装备朝向，分为左右。
        /// </summary>
        OnChangeEquipGroup,

		ChangeImageShow,

    }
    #endregion
}
}
