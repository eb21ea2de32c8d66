using System.Collections.Generic;
using BaseData;
using UnityEngine;


/// <summary>
/// 空袭警报的数据中心
/// </summary>
namespace Gameplay
{
    /// <summary>
    /// One rob or help record entry.
    /// </summary>
    public sealed class AirShipRecord : ObClassBase
    {
        public uint Cid;
        public int Score;
        public uint Time;
        public ushort Result;
        public byte Flag;
        public uint Count;
         
    }
    /// <summary>
    /// Client state for airship raids: own ships by type, rob and help records, attack and defence
    /// logs, and help requests.
    /// </summary>
    public sealed class AirShipManager : ObClassBase
    {
        #region net message
        /// <summary>
        /// 抢劫回调
        /// </summary>
        private OnReceiveRobFindSuccess onRobFindSuccess;
        /// <summary>
        /// 飞船完成回调
        /// </summary>
        private OnReceiveAirshipFinshSuccess onAirshipFinishSuccess;
        /// <summary>
        /// 飞船帮助回调
        /// </summary>
        private OnReceiveAirshipHelpAgreeSuccess onHelpAgreeSuccess;
        private float refreshTime;
        public delegate void OnReceiveRobFindSuccess();

        public delegate void OnReceiveAirshipFinshSuccess(EAirShipType _type, uint count);
        public delegate void OnReceiveAirshipHelpAgreeSuccess(ushort _result, ulong _airshipId);

        #endregion

        /// <summary>
        /// Keyed by cid, so there is one record per player.
        /// </summary>
        private Dictionary<uint, AirShipRecord> robRecords = new Dictionary<uint, AirShipRecord>();

        private Dictionary<uint, AirShipRecord> helpRecords = new Dictionary<uint, AirShipRecord>();
        /// <summary>
        /// At most one ship per type.
        /// </summary>
        private Dictionary<EAirShipType, MyAirShipInfo> myAirShips = new Dictionary<EAirShipType, MyAirShipInfo>();
        /// <summary>
        /// Attack and defence logs are keyed by the record index.
        /// </summary>
        private Dictionary<ulong, AttackOrDefenseInfo> attackInfos = new Dictionary<ulong, AttackOrDefenseInfo>();
        private Dictionary<ulong, AttackOrDefenseInfo> defenseInfos = new Dictionary<ulong, AttackOrDefenseInfo>();
        private Dictionary<uint, SPlayerInfoAirShipHelpNode> helpNodes = new Dictionary<uint, SPlayerInfoAirShipHelpNode>();
        private Dictionary<uint, SPlayerInfoAirShipHelpNode> helpedNodes = new Dictionary<uint, SPlayerInfoAirShipHelpNode>();

        public bool IsFindingRob;
        public int robCount;
        public int helpCount;
        public uint lastRobTime;
        public uint lastHelpTime;
        public int finishedCount;
        public string lastMessage = string.Empty;
        /// <summary>
        /// 点击tab选项
        /// </summary>
        public enum MyClickTab
        { 
            /// <summary>
            /// 防卫
            /// </summary>
            Defence,
            /// <summary>
            /// 进攻
            /// </summary>
            Attack
 
        }
 
    }
}
