using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for guide pop-ups, paired with GuideBhvr.
    /// </summary>
    public sealed class GuideShowWindow : BehaviourLocator<GuideShowWindow, GuideBhvr>
    {
        /// <summary>
        /// Kind of guide pop-up; values are counted upward from EUnLockProp = 0, so inserting a
        /// value shifts every later one.
        /// </summary>
        public enum ShowType
        {
            EUnLockProp = 0,
            EUnlockLevelUp, //解锁狙祛兵和升级的类型
            EOutlandSuccess, //挑战界面提示
            EUnlockEndless, //无尽挑战
            EUnlockChallenge, //猎杀
            EUnlockRob, //抢夺
            EUnlockPk,
            EMercenary, //佣兵小黄页
            EIntroEndless, //无尽挑战
            EIntroChallenge, //猎杀
            EIntroRob, //抢夺
            EIntroPK, //arena战斗
            EIntroElite, // 精英怪简介
            ENewBieGuideReward, // 新手引导的奖励
            EAWPGuide, // AWP狙击关引导

            /// <summary>
            /// Difficulty unlocks are grouped three by three: easy, normal, hard.
            /// </summary>
            EChallenge_Easy, // 解锁猎杀玄武难度
            EChallenge_Normal, // 解锁猎杀朱雀难度
            EChallenge_Hard, // 解锁猎杀青龙难度

            EHunt_Easy, // 解锁精英玄武难度
            EHunt_Normal, // 解锁精英朱雀难度
            EHunt_Hard, // 解锁精英青龙难度
            EPvp, //捣蛋侠
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(GuideBhvr.GroupKey.OnClickGoOn, CloseWindow);
        }

        /// <summary>
        /// Shows the pop-up of a kind: only its panel of Panels shows; going on closes it.
        /// </summary>
        public void Show(ShowType showType)
        {
            OpenWindow();
            GameObject[] panels = GetBhvr().Panels;
            for (int i = 0; i < panels.Length; i++)
            {
                UITools.SetActive(panels[i], i == (int)showType);
            }
        }
    }
}
