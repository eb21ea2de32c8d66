/*
 * Holds the arena screen's inspector-set widgets. These are the player's rank, power, remaining
 * challenges and next challenge time, the rank reward and VIP bonus labels, two flag objects, and
 * one ArenaPlayerInfoItem per challenger slot.
 */
using UnityEngine;
using UISystem;

/// <summary>
///     演武场界面
/// </summary>
public class ArenaBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnChallengeClick,
        OnShowEnemyInfo,
        OnResetChallengeTime,
        OnChangeEenemy,
        OnShopClick,
        OnBattleRecordsClick,
        OnHide
    }

    public UILabel MyRank;

    public UILabel MyPowerNumber;

    public UILabel RestChallengeChance;

    public UILabel NextChallengeTime;

    public UILabel RankReward;

    public UILabel VipAdd;

    public GameObject NewArenaRecorFlag;

    public GameObject NextChallengeTimeObj;

    public ArenaPlayerInfoItem[] Challengers;
}
