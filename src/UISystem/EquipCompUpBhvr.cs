/*
 * Holds the serialized references for the equipment component upgrade window: cost label, part
 * items, attribute display, material slots, effect anchors, level-up buttons, jump targets and
 * selection highlights. It defines no methods; its GroupKey values name the events its buttons
 * raise, and its fields expose the objects that are filled in.
 */
using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameCore;
using Messenger;
using GameLogic;
using GameResource;

namespace UISystem
{
    public class EquipCompUpBhvr : UIBehavior
    {
        public enum GroupKey : int
        {
            /// <summary>
            /// 升级按钮点击的Key
            /// </summary>
            OnLevelUpClick,

            /// <summary>
            /// 切换标签！的Key
            /// </summary>
            OnTabClick,

            /// <summary>
            /// 隐藏消息的Key
            /// </summary>
            OnHide,

            /// <summary>
            /// 一键强化！的Key
            /// </summary>
            OnAutoLevelUpClick,

            /// <summary>
            /// 查看材料说明的Key
            /// </summary>
            OnCompTipsClick,

            /// <summary>
            /// 跳转的Key
            /// </summary>
            OnJumpClick,
            /// <summary>
            /// OnGotoClick, OnJumpShop and OnClickCompLevelUpClick take implicit values after
            /// OnJumpClick, so inserting a key above them shifts their numbers.
            /// </summary>
            OnGotoClick,
            OnJumpShop,
            OnClickCompLevelUpClick
        }

        /// <summary>
        /// 升级消耗
        /// </summary>
        public UILabel CompUpCost;

        public EquipPartItem[] Parts;

        public EquipEnhanceAttrCtrl AttrBefore;

        /// <summary>
        /// 升级三种材料
        /// </summary>
        public EquipCompUpMaterialItem[] Materials;

        /// <summary>
        /// 强化！按钮
        /// </summary>
        public GameObject AutoLevelUpMask;

        //特效挂载点
        public GameObject[] EffectPosition;

        //特效挂载点
        public GameObject EffectLevelUpPos;
        public GameObject EffectSound;
        public UIToggle OnPostShowAnim;

        /// <summary>
        /// 升级按钮
        /// </summary>
        public UIButton LevelUPBtn;
        public UIButton OneLevelUpBtn;

        //查看更多
        public ListOfTableAndGrid ListCtrl;

        //物品的跳转对象
        public ItemInfoTipsGotoItem JumpItem1;
        /// <summary>
        /// The three jump items are separate fields rather than an array, so each is referenced by
        /// name.
        /// </summary>
        public ItemInfoTipsGotoItem JumpItem2;
        public ItemInfoTipsGotoItem JumpItem3;
        public GameObject JumpShopObj;

        //选择的特效
        public GameObject[] SelectObj;

        /// <summary>
        /// Icon, quality colour, name and count of the jump target item.
        /// </summary>
        public UISprite JumpObjIcon;
        public UISprite JumpObjColor;
        public UILabel JumpObjName;
        public UILabel JumpObjCount;
    }
}
