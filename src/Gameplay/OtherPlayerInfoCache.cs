namespace Gameplay
{
    /// <summary>
    /// Holds fetched profiles by cid, the cids still requested, and the callbacks waiting for or
    /// already past delivery.
    /// </summary>
    public sealed class OtherPlayerInfoCache : ObClassBase
    {
        /// <summary>
        /// Cids asked for but not yet received.
        /// </summary>
        public System.Collections.Generic.List<uint> pendingCids = new System.Collections.Generic.List<uint>();
        private System.Collections.Generic.Dictionary<uint,global::BaseData.PlayerFullInfo> playerInfos = new System.Collections.Generic.Dictionary<uint,global::BaseData.PlayerFullInfo>();
        private System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd> waitingCallbacks = new System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd>();
        private System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd> doneCallbacks = new System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd>();
      
        public bool IsCacheReady;
        private OnReceiveOtherFullSuccess onReceiveSuccess;
        private float elapsedTime;
        public delegate void OnReceiveOtherFullSuccess(uint _cid);

        /// <summary>
        /// What has come from the server about a player, or null.
        /// </summary>
        public global::BaseData.PlayerFullInfo GetPlayerInfo(uint cid)
        {
            global::BaseData.PlayerFullInfo info;
            if (playerInfos.TryGetValue(cid, out info) && info.FullCid != 0)
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// The entry of a player; a placeholder with FullCid 0 while nothing has come.
        /// </summary>
        public global::BaseData.PlayerFullInfo GetOrAdd(uint cid)
        {
            global::BaseData.PlayerFullInfo info;
            if (!playerInfos.TryGetValue(cid, out info))
            {
                info = new global::BaseData.PlayerFullInfo();
                info.mCid = cid;
                info.FullCid = 0;
                playerInfos.Add(cid, info);
            }
            return info;
        }

        /// <summary>
        /// Asks the server for a player once; handler runs with the cid when the info has come.
        /// </summary>
        public void Request(uint cid, global::BaseData.OtherInfoCallbakCmd.Handler handler)
        {
            if (handler != null)
            {
                global::BaseData.OtherInfoCallbakCmd cmd = new global::BaseData.OtherInfoCallbakCmd();
                cmd.cid = cid;
                cmd.handle = handler;
                waitingCallbacks.Add(cmd);
            }
            if (!pendingCids.Contains(cid))
            {
                pendingCids.Add(cid);
                IsCacheReady = false;
                ChatRequester.RequestPlayerFullInfo(cid);
            }
        }

        /// <summary>
        /// Takes a player's short info (name, levels, power, head and frame).
        /// </summary>
        public void OnReceive(SPlayerInfoSimpleInfo node)
        {
            global::BaseData.PlayerFullInfo info = GetOrAdd(node.Cid);
            info.mCName = node.mCName;
            info.mLevel = node.mCLevel;
            info.mVLevel = node.mVLevel;
            info.mARankGrade = node.mARankValue;
            info.mATopRank = node.mATopRankValue;
            info.mAttack = node.mAttack;
            info.mDefen = node.mDefen;
            info.Power = node.mAttack + node.mDefen;
            info.mHead = CSVData.ItemBaseCsv.Instance.GetHeadByGenus(EEquipOrder.E_EquipOrder_Head, node.mHeadGenus);
            info.mFrame = CSVData.ItemBaseCsv.Instance.GetHeadByGenus(EEquipOrder.E_EquipOrder_Frame, node.mFrameGenus);
            info.mMainWeapon = node.mWMainUlid;
            info.mainWeapon = node.mWMainUlid != 0 ? new EquipItem(node.mWMainUlid) : null;
            Received(info, false);
        }

        /// <summary>
        /// Takes a player's detailed info (mood, rank, weapons, outland progress).
        /// </summary>
        public void OnReceive(SPlayerInfoFullInfo node)
        {
            global::BaseData.PlayerFullInfo info = GetOrAdd(node.Cid);
            info.mMoodMsg = node.mMoodMsg;
            info.mMilitaryRank = node.mMRankValue;
            info.mMainWeapon = node.mWMainUlid;
            info.mDeputyWeapon = node.mWDeputyUlid;
            info.mainWeapon = node.mWMainUlid != 0 ? new EquipItem(node.mWMainUlid) : null;
            info.deputyWeapon = node.mWDeputyUlid != 0 ? new EquipItem(node.mWDeputyUlid) : null;
            info.mOutUnlockMain = node.mOutUnlockMain;
            info.mOutUnlockElite = node.mOutUnlockElite;
            info.mOutStarAll = node.mOutStarAll;
            info.mNoEndScore = node.mNoendScore;
            Received(info, true);
        }

        /// <summary>
        /// A part of a player's info came; the callbacks waiting for the player run once its detailed
        /// part came, which the server answers after the short one (RequestPlayerFullInfo asks for both).
        /// </summary>
        private void Received(global::BaseData.PlayerFullInfo info, bool detailed)
        {
            uint cid = info.mCid;
            info.FullCid = cid;
            pendingCids.Remove(cid);
            IsCacheReady = pendingCids.Count == 0;
            for (int i = 0; detailed && i < waitingCallbacks.Count; i++)
            {
                if (waitingCallbacks[i].cid == cid)
                {
                    doneCallbacks.Add(waitingCallbacks[i]);
                    waitingCallbacks.RemoveAt(i);
                    i--;
                }
            }
            GameContext.GetInstance().GetChat().UpdateNameAndVIPLevel(cid);
            foreach (global::BaseData.OtherInfoCallbakCmd cmd in doneCallbacks)
            {
                cmd.Do();
            }
            doneCallbacks.Clear();
        }
    }
}
