/*
 * Holds a self info screen: head, frame and VIP icons, name and level, an editable mood input, ID
 * labels, power and defense, score, unlock, star and rank labels, an exp slider and a skin icon.
 * Its four keys cover hiding, changing the head, changing the head frame and changing the mood.
 */
using UnityEngine;
using UISystem;
namespace UISystem
{
    public class MySelfInfoBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtnMsg,
            ChangeHeadMsg,
            ChangeHeadbackMsg,
            ChangeMoodBtn,
        }

        public UISprite HeadIcon;     // 头像
        public UISprite HeadBack;     // 头像框
        public UILabel RoleName;      // 昵称
        public UILabel RoleLevel;     // 等级
        public UISprite VipIcon;      // vip等级
        /// <summary>
        /// Mood is a UIInput rather than a label, so its text can be edited on screen.
        /// </summary>
        public UIInput Mood;         // 签名
        public UILabel AidText;      // 助理ID
        public UILabel CidText;      // 户籍ID
        public UILabel Power;         // 攻击
        public UILabel Defense;        // 防守
        public UILabel MaxNoEndScore;      // 九宫迷踪最高分数
        public UILabel MainMapUnlockText;      // 主线解锁进度
        public UILabel EliteMapUnlockText;       // 精英解锁进度
        public UILabel AllStar;         // 全图星星统计
        public UILabel PowerRank;       // 玩家实力排名
        public UILabel CompeteRank;     // 玩家竞技场排名
        /// <summary>
        /// The slider takes a 0 to 1 fraction. For example, 450 of 1000 exp is 0.45.
        /// </summary>
        public UISlider ExpSlider;      // 经验条
        public UILabel ExpValue;         // 经验数值
        public UILabel militaryRank;       // 玩家军衔
        public UILabel playerRank;       // 游戏等级
        public UISprite SkinIcon;        //玩家当前自主流派ICON
    }
}
