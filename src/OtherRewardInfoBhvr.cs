/*
 * Holds the extra-reward window's endless list; ActivityItem sends its reward data here under the
 * Hide key.
 */
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using GameLogic;
using GameCore;
using CSCommon.CSDefine;

/// <summary>
/// 其他奖励
/// </summary>
public class OtherRewardInfoBhvr : UIBehavior
{
    public enum GroupKey : int
    {
        Hide = 0
    }

    public EndlessList EndlessList;
}
