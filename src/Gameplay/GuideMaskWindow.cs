/*
 * Puts the guide mask over one step of one screen. Play opens the window, then shows only one
 * object of the Bhvr's step arrays and only that screen's root. The nested enums number a screen's
 * steps from 0 in declaration order, so a value cast to int picks its object in that screen's
 * array, while WinType picks the array and the root.
 */
using UnityEngine;


namespace Gameplay
{
    public sealed class GuideMaskWindow : BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>
    {
        /// <summary>
        /// This order must match both the arrays returned by Screens and the Roots array, since the
        /// int value indexes both.
        /// </summary>
        public enum WinType
        {
            ERoom,
            EJiangliZong, //奖励宗
            EMapCheck, //地图选择
            EMapZhuXian, //主线地图
            EWeaponCheck,
            EItemQianghua, //道具强化
            EQiandao, //签到
            ENpcShop, //npc商店",
            ENewBaoxiang,// 新获得宝箱
            EYongBing, //佣兵
            EPackageShaiXuan //道具页面筛选
        }

        public enum RoomType
        {
            EStart,
            EReward,
            EWeaponReninforce,
            ESignIn, //签到
            EShop,
            EWeaponChange,
            EMainWeapon,
            EArmor,
            EMercenary, //佣兵
            EArmy //军团
        }

        public enum WeaponCheck
        {
            EStart,
            EEquip1,
            EEquip2,
        }

        //奖励宗
        public enum EJiangliZong
        {
            EGetReward, //领取奖励
            EMainTab, //主线
            EOK,
            EBack
        }

        public enum MapCheck
        {
            MainStage
        }

        //地图选中界面
        public enum MapZhuXian
        {
            EStage1,
            EStage2,
            EStage3,
            EStage4,
            EStage5,
            EStage6,
            EStage7,
            EStart,
            EBack
        }

        public enum ItemQianghua
        {
            EExp1000,
            ELevelup,
            EStepUp,
            EStepUpTab, //升级tab
            EPartsTab,
            EParts1,
            EParts2,
            EPartsLevelUp,
            EBack,
            EPartsClose,
            EClose,
        }

        public enum QianDao
        {
            ESignInBtn,
            ECloseBtn,
            EOkBtn
        }

        public enum NpcShop
        {
            EChouJiangBtn,
            ECloseBtn
        }

        public enum NewBaoXiang
        {
            EConfirmBtn,
            EConfirmNewEquipBtn,
            EGet
        }

        public enum YongBing
        {
            ELevelUp,
            ESelect,
            EClose,
            EMercenary,
            EBack,
            EPartsTab,
            EParts2,
            EPartsLevelUp,
            EPartsClose,
            EChange,
            EMercenaryEnhance,
            EMercenaryLevelUp,
            EPlayerWeaponEnhance
        }

        public enum PackageShaixuan
        {
            EChoose = 0, //筛选按下
        }

        /// <summary>
        /// Points the mask at one step of a screen: only that screen's root and the step's object
        /// of its array show.
        /// </summary>
        public void Play(WinType winType, int step)
        {
            OpenWindow();
            GuideMaskBhvr bhvr = GetBhvr();
            // Rebuilt on each call from the Bhvr's current fields.
            GameObject[][] screens = Screens(bhvr);
            for (int i = 0; i < screens.Length; i++)
            {
                for (int j = 0; j < screens[i].Length; j++)
                {
                    // Every step object of every screen is set, so the step shown before is
                    // hidden. A winType or step outside the arrays leaves all step objects hidden
                    // without an error.
                    UISystem.UITools.SetActive(screens[i][j], i == (int)winType && j == step);
                }
            }
            for (int i = 0; i < bhvr.Roots.Length; i++)
            {
                // The root depends on winType alone, so a step past its screen's array shows the
                // root with no step object.
                UISystem.UITools.SetActive(bhvr.Roots[i], i == (int)winType);
            }
        }

        /// <summary>
        /// The step objects of each screen, in WinType order.
        /// </summary>
        private static GameObject[][] Screens(GuideMaskBhvr bhvr)
        {
            // There are eleven arrays, one for each WinType value from ERoom to EPackageShaiXuan.
            // A new screen needs its array added here at the matching position.
            return new GameObject[][]
            {
                bhvr.Rooms, bhvr.Jianglizong, bhvr.MapCheck49, bhvr.MapZhuxian48, bhvr.WeaponCheck12, bhvr.ItemQianghua5,
                bhvr.Qiandao27, bhvr.NpcShop, bhvr.NewBaoxiang, bhvr.YongBing35, bhvr.PackageShaixuan4
            };
        }
    }
}
