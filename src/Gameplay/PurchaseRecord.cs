/*
 * Plain purchase record: count bought, price, remaining count, and when a pending purchase wait
 * times out.
 */
using System;
using UnityEngine;
using Util;
using Object = UnityEngine.Object;

namespace Gameplay
{
    public sealed class PurchaseRecord : ObClassBase
    {
        public uint PurchaseCount = 0;
        public ulong PriceValue = 0;
        public uint RemainingCount = 0;
        public DateTime ExpireTime = new DateTime(); //购买等待超时时间节点
        

        public PurchaseRecord()
        {
        
        }
    }
}
