/*
 * Plain data holders for player state: items, equipment, coins, ranks, mail, airships and similar.
 * The fields are public and nothing validates them. Several classes pair a count field with an
 * array or list, and nothing here keeps the two in step. Array sizes and starting values come from
 * ConstantTable when an object is constructed, so ConstantTable must be readable before any of
 * these are created. SPlayerInfoMailNode is a struct whose one method unpacks a packed byte into
 * two fields.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Gameplay;
using UnityEngine;


////// auto generateded; must not modify //

public class SPlayerInfoBase
{
    public string mCname;
    public uint mNoEndMaxKill;
    public uint mSwitchBits;
    public byte mActivity;
    public byte mDayBoxMax;
    /// <summary>
    /// The array length is read from ConstantTable when the field initializer runs, before the
    /// constructor body. A negative value makes the array creation throw OverflowException.
    /// </summary>
    public uint[] mCoin = new uint[ConstantTable.GetInt(18924)];
    public SPlayerInfoBase()
    {
        mCname = string.Empty;
        // The start index, step and fill value all come from ConstantTable, and slots the loop
        // skips keep 0. The step must be positive or the loop never ends. For example, a start of
        // 1 and a step of 2 over a length of 4 set only indices 1 and 3.
        for (int i = ConstantTable.GetInt(18928); i < mCoin.Length; i += ConstantTable.GetInt(18936)) mCoin[i] = (uint)ConstantTable.GetInt(18932);
        mNoEndMaxKill = (uint)ConstantTable.GetInt(18940);
        mSwitchBits = (uint)ConstantTable.GetInt(18944);
        mActivity = (byte)ConstantTable.GetInt(18948);
        mDayBoxMax = (byte)ConstantTable.GetInt(18952);
    }

}



/// <summary>
/// There is no constructor, so mList stays null and mCount stays 0 until they are assigned.
/// </summary>
public class SPlayerInfoItem
{
    public ushort mCount;
    public List<SPlayerItemNode> mList;
}

public class SPlayerInfoEquipNode
{
    public uint mULid;
    public int mDeadTime;
    public byte mEquipPos;
    public ushort mPieceLeft;
    public uint mExp;
    public byte mStarAdd;
    /// <summary>
    /// The size is cast to uint before allocation, so a negative constant becomes a very large
    /// length and allocation fails.
    /// </summary>
    public byte[] mHole = new byte[(uint)ConstantTable.GetInt(18956)];
    public SPlayerInfoEquipNode()
    {
    }

}

public class SPlayerInfoCoin
{
    public byte mTag;
    public uint mValue;
    public SPlayerInfoCoin()
    {
        mTag = (byte)ConstantTable.GetInt(18960);
        mValue = (uint)ConstantTable.GetInt(18964);
    }

}

public class SPlayerInfoMapState
{
    public ushort mCount;
    public SPlayerInfoOutStateNode[] mList;
    public SPlayerInfoMapState()
    {
        mCount = (ushort)ConstantTable.GetInt(18968);
        // mList starts null while mCount starts at a ConstantTable value, so mCount does not show
        // whether mList has been allocated.
        mList = null;
    }

}

public class SPlayerInfoOther
{
    public byte mLevel;
    public byte mVipLevel;
    public uint mMaxUnlockOutland;
    public uint mMaxNoEndScore;
    public uint[] mULId = new uint[ConstantTable.GetInt(18972)];
    public SPlayerInfoOther()
    {
    }

}

public class SPlayerInfoBuff
{
    public ushort mCount;
    public SPlayerInfoBuffNode[] mList;
    public SPlayerInfoBuff()
    {
        mCount = (ushort)ConstantTable.GetInt(18976);
        // Same as SPlayerInfoMapState: mList is null until assigned, whatever mCount holds.
        mList = null;
    }

}

public class SPlayerInfoRankNode
{
    public ushort mRank;
    public uint mRankValue;
    public uint mRankExValue;
    public uint mCid;
}

public class SPlayerInfoRank
{
    public SPlayerInfoRankNode mSelf;
    public byte mRankCount;
    public List<SPlayerInfoRankNode> mRankList;
}

public class SPlayerInfoValRank
{
    public byte mFlowerDaySend;
    public List<SPlayerInfoRankNodeEx> mRankEx;
    public SPlayerInfoRank mRank;
}

public class SPlayerInfoRankNodeEx
{
    public ushort mRankFlower;
    public string mRankMsg;
}

public class SPlayerInfoRankWorld
{
    public ushort mRank;
    public uint mRankValue;
    public uint mCid;
    public byte mTimeOut;
}

public class SPlayerInfoDayRank
{
    public SPlayerInfoRankWorld[] mRank;
}

public class SPlayerInfoDayRankInfo
{
    public uint mDate;
    public ushort mAllPlayer;
    public uint mMyRankValue;
    public ushort mMyRankIndex;
    public byte mMyRankGift;
}

public class SPlayerInfoWBossRankInfo
{
    public SPlayerInfoDayRankInfo mDayRank;
    public byte mBossId;
    public ushort mLastTime;
}

public class SPlayerInfoSignInData
{
    public byte mCountMth;
    public byte mCountRep;
    public byte mToday;
    public uint mStateSum;
}

public class SPlayerInfoPFriend
{
    public byte mCount;
    public SPlayerInfoPFriendNode[] mList;
}

/// <summary>
/// This is a struct, so copying it out of an array or list copies every field. Calling
/// TransFlagToSysAndStateFlag on such a copy leaves the stored node unchanged.
/// </summary>
public struct SPlayerInfoMailNode
{
    public ulong mMailId;
    public byte mSysFlagAndStateBits;
    public byte mModeId;
    public ushort mWeight;
    public byte mMailType;
    public uint mBeginTime;
    public uint mEndTime;
    public byte mState;
    public byte mItemCount;
    public ushort mMsgLen;
    public SUidCountNode[] items;
    public string mMailinfo;
    public void TransFlagToSysAndStateFlag()
    {
        // mMailType takes the bits of mSysFlagAndStateBits above the ConstantTable shift, masked,
        // and mState takes the low bits masked directly. The byte is widened to int for the shift
        // and mask, then narrowed back to byte. Until this method runs, both fields keep whatever
        // was assigned to them.
        mMailType = (byte)((mSysFlagAndStateBits >> ConstantTable.GetInt(18980)) & ConstantTable.GetInt(18984));
        mState = (byte)((mSysFlagAndStateBits) & ConstantTable.GetInt(18988));
    }
}

public class SPlayerMailUlidNode
{
    public ulong mMailId;
    public ushort mMode;
    public ushort mCount;
    public SPlayerUlidNode[] mList;
}

public class SPlayerInfoAirShip
{
    public byte mCount;
    public SPlayerInfoAirShipNode[] mList;
}

public class SPlayerInfoAirShipHelp
{
    public byte mHelpCountBrod;
    public byte mHelpCountSelf;
    public SPlayerInfoAirShipHelpNode[] mList;
}

public class SPlayerInfoAirShipKillInfo
{
    public byte mAttackCount;
    public byte mBeAttackCount;
    public SPlayerInfoAirShipKillInfoNode[] mInfo;
}

public class SAirShipInfo
{
    public uint mCid;
    public ushort mNameIndex;
    public uint mPowerEx;
    public ushort mLeftTime;
    public byte mAirType;
    public uint mAwardCount;
}

public class SPlayerUpdateAirShip
{
    public ulong mIndex;
    public byte mMsgLen;
    public string mMsgChar;
}

public class SPlayerUpdateRankMsg
{
    public byte mMsgLen;
    public string mMsgChar;
};

public class SPlayerUpdateMoodMsg
{
    public byte mMsgLen;
    public string mMsgChar;
};

public class SPlayerInfoBizState
{
    public ushort mCount;
    public SPlayerInfoBizStateNode[] mList;
}

public class SPlayerInfoRankValueNode
{
    public uint mCid;
    /// <summary>
    /// mRankIndex is an sbyte, so it is signed and limited to -128..127, unlike the unsigned ushort
    /// mRank in SPlayerInfoRankNode.
    /// </summary>
    public sbyte mRankIndex;
    public uint mRankValue;
    public ushort mRankFlower;
}

public class SPlayerInfoRankWeekNode
{
    public uint mCid;
    public sbyte mRankIndex;
    public uint mRankValue;
}

public class SPlayerInfoRankValue
{
    public byte mRankCountWorld;
    public byte mRankCountFriend;
    public List<SPlayerInfoRankValueNode> mRankList;
}

public class SPlayerInfoRankWeek
{
    public byte mRankCountWorld;
    public byte mRankCountFriend;
    public List<SPlayerInfoRankWeekNode> mRankList;
}
