/*
 * Holds plain value structs for player, arena, client and item records, with no methods and no
 * checks. Collections are carried as an explicit count field beside an array or a List, and
 * nothing here keeps the count equal to the collection's length. A default instance leaves every
 * count at 0 and every array, List and string null. Copying one of these structs copies those
 * references, so two copies share one array or List and see each other's element changes.
 */
using System.Collections.Generic;

public struct SArenaPlayerInfo
{
    public SArenaPlayerInfoNode mSelf;
    /// <summary>
    /// mRankCount is a byte, so it can count at most 255 entries even if mRankList is longer.
    /// </summary>
    public byte mRankCount;
    public SArenaPlayerInfoNode[] mRankList;
}

public struct SArenaRoomMember
{
    public uint mCid;
    /// <summary>
    /// mIsReady, mStatus and IsEnter are bytes, not bools, so any value 0–255 can be stored, and
    /// each test must decide how to read a nonzero value.
    /// </summary>
    public byte mIsReady;
    public byte mStatus;
    public byte IsEnter;
}

public struct SCharListNode
{
    public uint mCid;
    public string mCname;
}

public struct SClientInfoNode
{
    public ulong mProtocolType;
    public byte mNetType;
    public uint mClientVersion;
    public string mUuid;
    public string mDeviceID;
    public string mSystemSoftware;
    public string mSystemHardware;
    public string mCpuHardware;
    public uint mMemory;
    /// <summary>
    /// Screen sizes are ushort (0–65535) and mMemory is uint. The device and system strings have no
    /// length limit here.
    /// </summary>
    public ushort mScreenWidth;
    public ushort mScreenHeight;
    public ushort mDensity;
    public string mGLRender;
    public string mGLVersion;
    public string mMacAddr;
    public string mIDFA;
    public string mUA;
}

public struct SOidCountNode
{
    public ulong mOid;
    public ushort mCount;
}

public struct SPlayerInfoAFriend
{
    /// <summary>
    /// The AFriend, BFriend and RFriend lists count with a byte (up to 255), while achievements,
    /// quests, skills and most other lists use a ushort (up to 65535).
    /// </summary>
    public byte mCount;
    public SPlayerInfoAFriendNode[] mList;
}

public struct SPlayerInfoAFriendNode
{
    public uint mCid;
}

public struct SPlayerInfoAchieve
{
    public ushort mCount;
    public SPlayerInfoAchieveNode[] mList;
}

public struct SPlayerInfoAchieveNode
{
    public uint mAid;
    public uint mAchieveState;
    public uint mAchieveTime;
}

public struct SPlayerInfoActTemp
{
    public ushort mCount;
    public SPlayerInfoActTempNode[] mList;
}

public struct SPlayerInfoActTempNode
{
    public uint mAid;
    public uint mBeginTime;
    public uint mEndTime;
    public uint mCounterId;
    public uint mMaxCount;
    public ushort mDaySubmitLimit;
    public ushort mSumSubmitLimit;
    public ushort mWeight;
    public string mMsg;
    /// <summary>
    /// mReward has no count field of its own, so its length is the array's Length, and it is null
    /// in a default instance.
    /// </summary>
    public SUidCountNode[] mReward;
}

public struct SPlayerInfoActivity
{
    public ushort mCount;
    public SPlayerInfoActivityNode[] mList;
}

public struct SPlayerInfoActivityNode
{
    public uint mAid;
    public byte mState;
    public ushort mDaySubmit;
    public ushort mSumSubmit;
    public uint mLastTimeSubmit;
    public uint mCounterId;
}

public struct SPlayerInfoAirShipHelpNode
{
    public byte mAirType;
    public uint mCid;
    public ulong mShipId;
}

public struct SPlayerInfoAirShipKillInfoNode
{
    public ulong mIndex;
    public uint mWithCid;
    public ushort mNameIndex;
    public uint mTime;
    public byte mAirType;
    public uint mAwardCount;
    public byte mRevengeType;
    /// <summary>
    /// mMsgLen is a byte, at most 255, and is stored apart from mMsgChar; nothing here checks it
    /// against the string's length.
    /// </summary>
    public byte mMsgLen;
    public string mMsgChar;
}

public struct SPlayerInfoAirShipNode
{
    public byte mAirType;
    public ushort mLeftTime;
    public uint mPower;
    public ushort mGetItemCount;
    public byte mGetMoney;
    public uint mDefCid;
}

public struct SPlayerInfoBFriend
{
    public byte mCount;
    public SPlayerInfoBFriendNode[] mList;
}

public struct SPlayerInfoBFriendNode
{
    public uint mCid;
}

public struct SPlayerInfoBaseEx
{
    public string mMoodMsg;
    public uint mRankValue;
    public uint mGradeValue;
    public uint mATopRankValue;
    public uint mPCard;
    public uint mWinNum;
    public uint mLoseNum;
    public uint mKillNum;
    public uint mDeathNum;
    public byte mIsGiveEnergy;
    public byte mIsShowVipInfo;
    public uint mDayARankValue;
    public uint mDayMRankValue;
    public uint mDayPCard;
}

public struct SPlayerInfoBizStateNode
{
    public uint mBizId;
    public uint mBuyAll;
    public ushort mBuyNumToday;
    public uint mBuyLast;
}

public struct SPlayerInfoBuffNode
{
    public uint mTid;
    public uint mTime;
}

public struct SPlayerInfoCounter
{
    public ushort mCount;
    public SPlayerInfoCounterNode[] mList;
}

public struct SPlayerInfoCounterNode
{
    public uint mCounterId;
    public uint mCurCount;
    public byte mCounterType;
    public uint mCounterTypeId;
}

public struct SPlayerInfoDayRankGradeInfoNode
{
    public uint mRankMax;
    public uint mRankMin;
}

public struct SPlayerInfoDayRankPlayerNode
{
    public uint mRankCid;
    public byte mVipLevel;
}

public struct SPlayerInfoEquip
{
    public ushort mCount;
    /// <summary>
    /// The equip, equip group, feedback, mail and message lists use List&lt;T&gt; instead of
    /// arrays, so they can grow with Add. In a default instance the List is null and must be
    /// created before use.
    /// </summary>
    public List<SPlayerInfoEquipNode> mList;
}

public struct SPlayerInfoEquipGroup
{
    public byte mCount;
    public List<SPlayerInfoEquipGroupNode> mList;
}

public struct SPlayerInfoEquipGroupNode
{
    public ulong mWeapMain;
    public ulong mWeapDeputy;
}

public struct SPlayerInfoFeedBack
{
    /// <summary>
    /// mCurMaxIndex is a ulong, while SPlayerInfoMessage.mCurIndex is a signed long, so moving a
    /// value between them needs a cast.
    /// </summary>
    public ulong mCurMaxIndex;
    public ushort mCount;
    public List<SPlayerInfoFeedBackNode> mInfo;
}

public struct SPlayerInfoFeedBackNode
{
    public uint mQTime;
    public ushort mQLen;
    public uint mATime;
    public ushort mALen;
    public string mQMessageInfo;
    public string mAMessageInfo;
}

public struct SPlayerInfoHunting
{
    public byte type;
    public byte IsActive;
    public int[] HuntingPassInfo;
    public SPlayerInfoHuntingNode[] mList;
    public byte mItemCount;
    public SPlayerUlidNode mItemList;
}

public struct SPlayerInfoHuntingNode
{
    public int point;
    public int pass;
    public byte isPass;
}

public struct SPlayerInfoItemBuyActive
{
    public ushort mCount;
    public SPlayerInfoItemBuyActiveNode[] mList;
}

public struct SPlayerInfoItemBuyActiveNode
{
    public ushort mIndex;
    /// <summary>
    /// mStartTime and mEndTime are ulong, wider than the uint times in most other nodes, such as
    /// mBeginTime and mEndTime in SPlayerInfoActTempNode.
    /// </summary>
    public ulong mStartTime;
    public ulong mEndTime;
    public byte mBuyCount;
    public uint mCost;
    public uint CostType;
    public byte mVipLimit;
    public byte mLimitDay;
    public byte mLimitAll;
    public byte mItemType;
    public string mDesc;
    public byte mItemListCount;
    public SPlayerUlidNode[] mItemList;
}

public struct SPlayerInfoMail
{
    public ushort mCount;
    public List<SPlayerInfoMailNode> mInfo;
}

public struct SPlayerInfoMessage
{
    public long mCurIndex;
    public ushort mCount;
    public List<SPlayerInfoMessageNode> mList;
}

public struct SPlayerInfoMessageNode
{
    public uint mSendTime;
    public ushort mType;
    public ushort mTypeId;
    public ushort mMessageLen;
    public string mMessageinfo;
}

public struct SPlayerInfoMoneyNode
{
    public byte mMoneyType;
    public uint mValue;
}

public struct SPlayerInfoNoEquipNode
{
    public uint mULid;
    /// <summary>
    /// mDeadTime is a signed int, unlike the uint time fields elsewhere, so it can hold negative
    /// values; mDeadEnd in SPlayerInfoQuestNode is the same.
    /// </summary>
    public int mDeadTime;
    public byte mEquipPos;
}

public struct SPlayerInfoOutStateNode
{
    public ushort mOutlandId;
    public byte mStar;
    public uint mMaxScore;
    public byte mDayEnterCount;
    public byte mBuyDay;
    public uint mEnterLast;
    /// <summary>
    /// The three pet fields are separate bytes rather than an array, so each ranges 0–255 and they
    /// cannot be looped over by index.
    /// </summary>
    public byte mPet1Blood;
    public byte mPet2Blood;
    public byte mPet3Blood;
}

public struct SPlayerInfoPFriendNode
{
    public uint mCid;
}

public struct SPlayerInfoQuest
{
    public ushort mCount;
    public SPlayerInfoQuestNode[] mList;
}

public struct SPlayerInfoQuestNode
{
    public uint mQid;
    public byte mState;
    public int mDeadEnd;
    public uint mCounterId;
}

public struct SPlayerInfoRFriend
{
    public byte mCount;
    public ushort mSendEnergy;
    public ushort mGetEnergy;
    public SPlayerInfoRFriendNode[] mList;
}

public struct SPlayerInfoRFriendNode
{
    public uint mCid;
    public byte mIsEnergy;
    public uint mEnergyTick;
    public byte mIsGiveEnergy;
}

public struct SPlayerInfoSkill
{
    public ushort mCount;
    public SPlayerInfoSkillNode[] mList;
}

public struct SPlayerInfoSkillNode
{
    public uint mTid;
    public byte mGrade;
    public byte mStreng;
    public byte mLevel;
}

public struct SPlayerInfoStatAchieve
{
    public uint mAchievePoint;
    public uint mAcheiveStateBit;
}

public struct SPlayerInfoTagState
{
    public ushort mCount;
    public SPlayerInfoTagStateNode[] mList;
}

public struct SPlayerInfoTagStateNode
{
    public ushort mTag;
    public uint mState;
    public uint mStateValue;
}

public struct SPlayerInfoUseState
{
    public ushort mCount;
    public SPlayerInfoUseStateNode[] mList;
}

public struct SPlayerInfoUseStateNode
{
    public uint mUseId;
    public uint mUseAll;
    public ushort mUseDay;
    public uint mUseLast;
    public uint mIsUse;
}

public struct SPlayerItemNode
{
    public uint mULid;
    public ushort mCount;
    public byte mEquipPos;
}

public struct SPlayerOutScoreNoend
{
    public byte mTimeOut;
    public ushort mOutScore;
}

/// <summary>
/// SPlayerUlidNode, SPlayerUpdateItemUseNode and SUidCountNode share the shape of a uint id plus a
/// ushort count but are separate types, so values must be copied field by field between them.
/// </summary>
public struct SPlayerUlidNode
{
    public uint mUlid;
    public ushort mCount;
}

public struct SPlayerUpdateConfig
{
    public byte mIsGiveEnergy;
    public byte mIsShowVipInfo;
}

public struct SPlayerUpdateItemGet
{
    public ushort mCount;
    public SPlayerUpdateItemGetNode[] mList;
}

public struct SPlayerUpdateItemGetNode
{
    /// <summary>
    /// mItemType is a plain uint, so comparing it with the uint-backed ItemType enum needs a cast.
    /// </summary>
    public uint mItemType;
    public ushort mCount;
}

public struct SPlayerUpdateItemUse
{
    public ushort mCount;
    public SPlayerUpdateItemUseNode[] mList;
}

public struct SPlayerUpdateItemUseNode
{
    public uint mULid;
    public ushort mCount;
}

public struct SUidCountNode
{
    public uint mUid;
    public ushort mCount;
}
