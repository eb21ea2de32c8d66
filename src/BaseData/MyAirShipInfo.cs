using System;
using BaseData;
using UnityEngine;

/// <summary>
/// 收获出发飞船基本信息
/// </summary>
namespace BaseData
{
    /// <summary>
    /// State of one of the player's own airships as received from the server.
    /// </summary>
    public class MyAirShipInfo
    {
        /// <summary>
        /// 飞船类型
        /// </summary>
        public EAirShipType mAirType;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public uint mLeftTime;
        /// <summary>
        /// 战斗力
        /// </summary>
        public uint mPower;
        /// <summary>
        /// 获得物品数量
        /// </summary>
        public int mGetItemCount;
        /// <summary>
        /// 获得零钱
        /// </summary>
        public int mGetMoney;
        /// <summary>
        /// 掠夺目标cid
        /// </summary>
        public uint mDefCid;
        /// <summary>
        /// 静态数据
        /// </summary>
        public CSVData.AirShipData ShipData;
        /// <summary>
        /// 是够领取
        /// </summary>
        public bool GiftFlag;
        /// <summary>
        /// 接受命令的时间
        /// </summary>
        public DateTime ReceiveTime;
 
        public MyAirShipInfo()
        {
             
        }

        /// <summary>
        /// Seconds left, counted from ReceiveTime on the local clock; changing the device clock
        /// shifts the result.
        /// </summary>
        public uint GetRestTime()
        {
            // mLeftTime goes into the seconds argument; TimeSpan carries overflow, so 3700 seconds
            // with zero hours and minutes gives 1:01:40.
            TimeSpan TotalTime=new TimeSpan(Gameplay.ConstantTable.GetInt(11216), Gameplay.ConstantTable.GetInt(11220), (int)mLeftTime);
            TimeSpan SpanTime = DateTime.Now - ReceiveTime;
            // Once the time has passed, return the configured value instead of a negative span.
            if (SpanTime > TotalTime)
            {
                return (uint)Gameplay.ConstantTable.GetInt(11224);
            }
            return (uint)(TotalTime - SpanTime).TotalSeconds;

        }

     
    }
}
