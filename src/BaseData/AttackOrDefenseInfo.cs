/*
 * Holds one airship attack or defence log entry. AirShipManager.UpdateData fills one for each log
 * entry, and GetRecords copies its fields into a record row.
 */
using BaseData;
using UnityEngine;

/// <summary>
/// 攻防基本信息
/// </summary>
namespace BaseData
{
    public class AttackOrDefenseInfo
    {
        public ulong mIndex;
        public uint mCid;
        public int NameIndex;
        public uint mTime;
        public EAirShipType mAirType;
        public bool IsWin;
        public ERevengeType mRevenge;
        public int mMsgLen;
        public string mMsgChar;
        /// <summary>
        /// 掠夺金钱
        /// </summary>
        public uint robCoin;
       
    }
}
