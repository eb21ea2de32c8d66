/*
 * Shows a one-time notice when a game mode unlocks. modeUnlockFlag keeps one bit per
 * EModeUnlockGuide value. It is loaded from the server by ReceiveGuideData and written back by
 * UpdateModeUnlockFLag. CheckModeUnlocked walks the modes in enum order and picks the first one
 * whose bit is clear and whose outland unlock requirements are met. It then shows that mode's
 * guide type, sets and saves its bit, and runs the outland enter display. unlockConditionIds maps
 * each mode to the outland id whose requirements are checked.
 */
using GameBhv;
using UISystem;
using A;
using CSVData;

namespace GameGuide
{
    public class ModeGuide
    {
        private static ModeGuide mInstance;

        /// <summary>
        /// ELimit has a slot in the condition-id array but is not looped over; it only marks
        /// the end of the real modes.
        /// </summary>
        public enum EModeUnlockGuide
        {
            EChallenge_Easy,
            EChallenge_Normal,
            EChallenge_Hard,
            EHunt_Easy,
            EHunt_Normal,
            EHunt_Hard,
            EPvp,
            ELimit
        }

        ModeGuide.EModeUnlockGuide modeUnlockGuide;

        /// <summary>
        /// 进入到模式解锁之前提示引导的解锁条件ID集合
        /// </summary>
        int[] unlockConditionIds = new int[(int)EModeUnlockGuide.ELimit + 1];

        /// <summary>
        /// 各模式解锁标志
        /// 每位记录对应的enum Mode是否已经授予解锁、出过提示了
        /// 已经出过，就置为1
        /// </summary>
        int modeUnlockFlag = 0;

        public ModeGuide()
        {
        }

        public static ModeGuide Instance
        {
            get
            {
                if(mInstance == null)
                    mInstance = new ModeGuide();
                
                return mInstance;
            }
        }

        /// <summary>
        /// 检查是否有新模式解锁
        /// 如果有，播放引导
        /// </summary>
        public void CheckModeUnlocked()
        {
            // The bound is exclusive, so ELimit is not checked, and one mode at most is announced
            // per call because of the break.
            for(int index = (int)EModeUnlockGuide.EChallenge_Easy; index < (int)ModeGuide.EModeUnlockGuide.ELimit; ++index)
            {
                // A mode already marked in the bit mask is skipped without reading its outland
                // data.
                if(!IsModeAlreadyGuided((EModeUnlockGuide)index))
                {
                    if(IsUnlockConditionFill((EModeUnlockGuide)index))
                    {
                        // The show type is found by offset. EChallenge_Easy (0) gives
                        // OutlandEnterUnlock1, and EPvp (6) gives OutlandEnterUnlock1 + 6, so
                        // those ShowType values must stay consecutive in this enum's order.
                        GuideBhvr.ShowType guideShowType = (GuideBhvr.ShowType)(GuideBhvr.ShowType.OutlandEnterUnlock1 + index);
                        GuideBhvr.Instance.SetShowType(guideShowType);
                        // The bit is set and sent before the display runs, so the same mode is not
                        // offered again by a later call.
                        UpdateModeUnlockFLag((EModeUnlockGuide)index);
						GameHallPostShowManager.Instance.ExcudeOutlandEnter ();
                        
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 检查对应的模式是否已经出过解锁通知提示
        /// </summary>
        public bool IsModeAlreadyGuided(EModeUnlockGuide mode)
        {
            int check = (int)mode;
            // & 0x1f keeps the shift within 0–31. For example, EHunt_Easy (3) with flag 0b1000
            // gives (8 >> 3) & 1 = 1, which means already guided.
            return ((modeUnlockFlag >> (check & 0x1f)) & 0x1) == 1;
        }

        /// <summary>
        /// 检查解锁的提示条件是否已经满足
        /// </summary>
        public bool IsUnlockConditionFill(EModeUnlockGuide mode)
        {
            int index = (int)mode;
            int outlandId = unlockConditionIds[index];
            OutlandData data = Outland.Instance.GetOutlandDataById(outlandId);
            // All three requirements must hold: mercenary level, total stars, and the required
            // earlier outland copy being finished.
            if (PlayerData.Instance.MercenaryLv < data.UnlockByLevel)
                return false;

            if (PlayerData.Instance.GetPlayerTotalStars() < data.UnlockByStar)
                return false;

            if (!PlayerData.Instance.CheckFinishedOutlandCopyById((uint)data.UnlockByBeforeId))
                return false;

            return true;
        }

        /// <summary>
        /// 更新新解锁模式的提示标志，表示已经出过解锁提示
        /// </summary>
        public void UpdateModeUnlockFLag(EModeUnlockGuide mode)
        {
            RequestSetGuideData msg = new RequestSetGuideData();
            msg.mValue.mTag = (ushort)EPlayerStateTag.eUnlockModeGuideFlagTag;

            // For example, flag 0b0001 and mode EChallenge_Hard (2) give 0b0101 = 5, which is sent
            // as uint.
            modeUnlockFlag = modeUnlockFlag | (1 << ((int)mode & 0x1f));
            msg.mValue.mStateValue = (uint)modeUnlockFlag;
            NetSystem.SendNetMessage(msg);
        }

        /// <summary>
        /// 接受服务器发送过来的存档信息
        /// </summary>
        public void ReceiveGuideData(EPlayerStateTag tag, int value)
        {
            if ( EPlayerStateTag.eUnlockModeGuideFlagTag != tag) 
            {
                return;
            }

            // Replaces the whole mask with the server's value.
            modeUnlockFlag = value;
        }
    }
}
