using System;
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
        private Dictionary<global::EAirShipType, MyAirShipInfo> myAirShips = new Dictionary<global::EAirShipType, MyAirShipInfo>();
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
        /// The airship found to attack (any, or a loot record's robber), as PlayerAirShipPacket
        /// brought it; null before a search.
        /// </summary>
        public SAirShipInfo FoundShip;

        /// <summary>
        /// The airship answers: a ship found, a ship sent out, a finished ship's reward taken and a
        /// help asked. Registered once for the process; they go to the airship state of the
        /// character now playing.
        /// </summary>
        static AirShipManager()
        {
            NetworkDispatcher.GetInstance().Register<PlayerAirShipPacket>(p => Current().OnRobFound(p));
            NetworkDispatcher.GetInstance().Register<PlayerLinkPacket>(p => Current().OnAirShipOpened(p));
            NetworkDispatcher.GetInstance().Register<PlayerAirShipStatePacket>(p => Current().OnAirShipFinished(p));
            NetworkDispatcher.GetInstance().Register<PlayerAirShipHelpPacket>(p => Current().OnHelpAsked(p));
        }

        private static AirShipManager Current()
        {
            return GameContext<AirShipManager>.instance;
        }

        /// <summary>
        /// The ships out and the attack and defence logs of the full player info. The first
        /// mAttackCount log entries are the character's attacks, the rest the attacks on it; a log
        /// entry is a win when the attack took a reward or the defence lost none.
        /// </summary>
        public void UpdateData(SPlayerInfoAirShip ships, SPlayerInfoAirShipKillInfo kills)
        {
            myAirShips.Clear();
            for (int i = 0; ships != null && ships.mList != null && i < ships.mList.Length; i++)
            {
                SPlayerInfoAirShipNode node = ships.mList[i];
                AddShip((global::EAirShipType)node.mAirType, node.mLeftTime);
            }
            attackInfos.Clear();
            defenseInfos.Clear();
            for (int i = 0; kills != null && kills.mInfo != null && i < kills.mInfo.Length; i++)
            {
                SPlayerInfoAirShipKillInfoNode node = kills.mInfo[i];
                AttackOrDefenseInfo info = new AttackOrDefenseInfo();
                info.mIndex = node.mIndex;
                info.mCid = node.mWithCid;
                info.NameIndex = node.mNameIndex;
                info.mTime = node.mTime;
                info.mAirType = (global::EAirShipType)node.mAirType;
                info.mRevenge = (ERevengeType)node.mRevengeType;
                info.mMsgLen = node.mMsgLen;
                info.mMsgChar = node.mMsgChar;
                info.robCoin = node.mAwardCount;
                bool attack = i < kills.mAttackCount;
                info.IsWin = attack ? node.mAwardCount > 0 : node.mAwardCount == 0;
                (attack ? attackInfos : defenseInfos)[info.mIndex] = info;
            }
        }

        private void AddShip(global::EAirShipType type, uint leftTime)
        {
            MyAirShipInfo info = new MyAirShipInfo();
            info.mAirType = type;
            info.mLeftTime = leftTime;
            info.ShipData = CSVData.AirShipTemplateCsv.Instance.GetShipDataByType(type);
            info.ReceiveTime = DateTime.Now;
            myAirShips[type] = info;
        }

        /// <summary>
        /// The airships out now.
        /// </summary>
        public List<MyAirShipInfo> GetMyAirShips()
        {
            return new List<MyAirShipInfo>(myAirShips.Values);
        }

        /// <summary>
        /// The attack or the defence records, as the record rows show them.
        /// </summary>
        public List<RobRecordInfo> GetRecords(bool attack)
        {
            List<RobRecordInfo> records = new List<RobRecordInfo>();
            foreach (AttackOrDefenseInfo info in (attack ? attackInfos : defenseInfos).Values)
            {
                RobRecordInfo record = new RobRecordInfo();
                record.mIndex = info.mIndex;
                record.mCid = info.mCid;
                record.NameIndex = info.NameIndex;
                record.mTime = info.mTime;
                record.mType = info.mAirType;
                record.IsWin = info.IsWin;
                record.mCoin = info.robCoin;
                record.mRevenge = info.mRevenge;
                record.mMsgLen = info.mMsgLen;
                record.mMsgChar = info.mMsgChar;
                record.IsAttack = attack;
                records.Add(record);
            }
            return records;
        }

        /// <summary>
        /// The characters who agreed to defend the character's airship.
        /// </summary>
        public List<uint> GetHelperIds()
        {
            return new List<uint>(helpedNodes.Keys);
        }

        /// <summary>
        /// Looks for an airship to attack (PlayerDiamondAckPacket with no loot record: Amount 0, as
        /// ChatRequester.RequestRobRevenge sends it); the server answers with PlayerAirShipPacket
        /// and onFound runs.
        /// </summary>
        public void RequestFindRob(OnReceiveRobFindSuccess onFound)
        {
            IsFindingRob = true;
            onRobFindSuccess = onFound;
            ChatRequester.RequestRobRevenge(0);
        }

        /// <summary>
        /// Takes the reward of the finished airship (PlayerAirShipKillAckPacket); the server answers
        /// with PlayerAirShipStatePacket (Count the reward).
        /// </summary>
        public void RequestCollect()
        {
            SessionManager.GetInstance().Send(new PlayerAirShipKillAckPacket());
        }

        /// <summary>
        /// Asks the character's friends to defend its airship (PlayerAirShipAckPacket); the server
        /// answers with PlayerAirShipHelpPacket (Count the helps asked today).
        /// </summary>
        public void RequestHelp()
        {
            SessionManager.GetInstance().Send(new PlayerAirShipAckPacket());
        }

        /// <summary>
        /// An airship was found: it is kept for the attack window, and a search's caller is told.
        /// </summary>
        public void OnRobFound(PlayerAirShipPacket packet)
        {
            FoundShip = packet.AirShipInfo;
            OnReceiveRobFindSuccess onFound = onRobFindSuccess;
            onRobFindSuccess = null;
            if (IsFindingRob && onFound != null)
            {
                onFound();
            }
            IsFindingRob = false;
        }

        /// <summary>
        /// The airship MineTypeWindow sent out has left (Flags its type, Time the seconds it needs).
        /// </summary>
        public void OnAirShipOpened(PlayerLinkPacket packet)
        {
            AddShip((global::EAirShipType)packet.Flags, packet.Time);
        }

        /// <summary>
        /// The finished airship's reward (Count) was taken: the ship is back.
        /// </summary>
        public void OnAirShipFinished(PlayerAirShipStatePacket packet)
        {
            myAirShips.Clear();
            finishedCount++;
        }

        /// <summary>
        /// The help was asked (Count the helps asked today).
        /// </summary>
        public void OnHelpAsked(PlayerAirShipHelpPacket packet)
        {
            helpCount = packet.Count;
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_AirshipRequestHelpSuccess));
        }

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
