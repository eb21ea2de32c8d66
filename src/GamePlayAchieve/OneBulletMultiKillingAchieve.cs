/*
 * Counts the main character's kills per bullet GUID and becomes achieved once one bullet reaches
 * the kill count from the row, which defaults to 1. Kill events are grouped only while the same
 * GUID repeats. OnFinish only removes the listener, so settling before the count is met leaves it
 * Failed.
 */
using UnityEngine;
using CSVData;
using GameBase;
using Gameplay;

namespace GamePlayAchieve
{
    public class OneBulletMultiKillingAchieve : BaseAchieve
    {
        private int mMaxKillingCnt;
        private long mLastBulletGUID;
        private int mLastBulletKillingCnt;

        protected override void LoadStaticData(CSVTable at)
        {
            mMaxKillingCnt = CastUtil.ParseInt(at[mAchieveId]["achieve_reward"], 1);
        }

        protected override void OnStart()
        {
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnKilling>(OnKilling);
        }

        protected override void OnFinish(AchieveFinishType type)
        {
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnKilling>(OnKilling);
        }

        private void OnKilling(AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int damage, bool killing, Vector3 dir, HitBoxPos hitPos, int weaponTypeId, int penetrateTimes, long bulletGUID)
        {
            if (!Working)
                return;

            if (attacker == null)
                return;

            if (attacker != Shortcut.GetMainChar())
                return;

            if (!killing)
                return;

            // A new GUID restarts the count at 1; with a target of 3, events A, A, B leave the
            // count at 1, and A, A, A complete it.
            if (mLastBulletGUID != bulletGUID)
            {
                mLastBulletGUID = bulletGUID;
                mLastBulletKillingCnt = 1;
            }
            else
            {
                mLastBulletKillingCnt += 1;
            }

            if (mLastBulletKillingCnt >= mMaxKillingCnt)
            {
                SetAchieved(true, true);
            }
        }
    }
}
