/*
 * Counts kills of AI pawns with the configured NPC id, optionally only those made with one weapon
 * type. Once the tally reaches the configured kill count, it fires its actions. The killing host
 * calls KillingEventNotify for each kill, and the running tally is kept in mCnt, which
 * LoadStaticData resets to zero.
 */
using UnityEngine;
using System;

namespace GameBase
{
    /// <summary>
    /// 击杀AI事件
    /// </summary>
    public class KillingEvent : Event
    {
        /// <summary>
        /// 怪物Id
        /// </summary>
        public int mNpcId = 0;
        /// <summary>
        /// 击杀数量
        /// </summary>
        public int mKillingCount = 0;
        /// <summary>
        /// 击杀的武器类型
        /// </summary>
        public int mWeaponTypeId = 0;
        /// <summary>
        /// 计数器
        /// </summary>
        private int mCnt = 0;
        /// <summary>
        /// 构造方法
        /// </summary>
        public KillingEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mNpcId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mKillingCount = CastUtil.ParseInt(eventT[mEventId]["Value2"], 0);
            mWeaponTypeId = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);
            mCnt = 0;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().KillingHost.RegistKillingEvent(new KillingHost.KillingEventNotify(KillingEventNotify));
            mActions = actions;
        }

        /// <summary>
        /// 事件通知接受
        /// </summary>
        public bool KillingEventNotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int weaponTypeId, bool isHeadKilling)
        {
            // Kills whose attacker type is BULLET or BOMB are ignored; they return true without
            // being counted.
            if (attackerType == AttackerType.BULLET || attackerType == AttackerType.BOMB)
                return true;

            // Only AIPawn victims can match. Player or null victims fall through to the final
            // return.
            if (suffer!=null && suffer is GameAI.AIPawn)
            {
                GameAI.AIPawn aiPawn = suffer as GameAI.AIPawn;
                if (aiPawn.NpcId == mNpcId)
                {
                    // A weapon type of 0 or less accepts any weapon; otherwise the reported weapon
                    // type must match exactly.
                    if (mWeaponTypeId <= 0 || (mWeaponTypeId > 0 && mWeaponTypeId == weaponTypeId))
                    {
                        mCnt++;
                        // Example: with mKillingCount 3, the third matching kill takes mCnt to 3
                        // and fires. A count of 0 or less fires on the first matching kill.
                        if (mCnt >= mKillingCount)
                        {
                            Triger();

                            // False is the one-shot return: the event is finished after this
                            // firing.
                            return false;
                        }
                    }
                }
            }

            // Non-matching kills, and matching kills short of the count, return true.
            return true;
        }
    }
}
