/*
 * Stays alive until the main character takes a killing event as the sufferer, which fails it. It
 * succeeds when the timer passes the time from the row or when the run settles first.
 */
using UnityEngine;
using CSVData;
using GameBase;
using Gameplay;

namespace GamePlayAchieve
{
    public class NotInjuredInTimeAchieve : BaseAchieve
    {
        private float mAchieveTime;
        private float mTimer;

        protected override void LoadStaticData(CSVTable at)
        {
            mAchieveTime = CastUtil.ParseFloat(at[mAchieveId]["achieve_reward"], 0f);
        }

        protected override void OnStart()
        {
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnKilling>(OnKilling);
        }

        protected override void OnFinish(AchieveFinishType type)
        {
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnKilling>(OnKilling);
            // Reaching settle without being hit counts as success.
            if (type == AchieveFinishType.GamePlaySettle)
                SetAchieved(true, true);
        }

        protected override void OnTick()
        {
            // A time of 0 returns at once, so success then comes only from settle.
            if (mTimer >= mAchieveTime)
                return;

            mTimer += TimeSource.GetDeltaTime(false);
            if (mTimer > mAchieveTime)
            {
                SetAchieved(true, true);
            }
        }

        private void OnKilling(AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int damage, bool killing, Vector3 dir, HitBoxPos hitPos, int weaponTypeId, int penetrateTimes, long bulletGUID)
        {
            if (!Working)
                return;

            if (sufferer == null)
                return;

            // Any killing event with the main character as the sufferer fails it.
            if (sufferer != Shortcut.GetMainChar())
                return;

            SetAchieved(false, true);
        }
    }
}
