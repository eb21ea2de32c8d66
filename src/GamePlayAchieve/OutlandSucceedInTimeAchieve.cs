/*
 * Passes if the run settles before the timer goes past the row's time limit, and fails on the
 * frame the timer passes it. A limit of 0 turns the timer off, so settling alone decides.
 */
using UnityEngine;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class OutlandSucceedInTimeAchieve : BaseAchieve
    {
        private float mAchieveTime;
        private float mTimer;

        protected override void LoadStaticData(CSVTable at)
        {
            mAchieveTime = CastUtil.ParseFloat(at[mAchieveId]["achieve_reward"], 0);
        }

        protected override void OnStart()
        {
        }

        protected override void OnTick()
        {
            if (mAchieveTime > 0f)
            {
                if (mTimer < mAchieveTime)
                {
                    mTimer += TimeSource.GetDeltaTime(false);
                    if (mTimer > mAchieveTime)
                    {
                        SetAchieved(false, true);
                    }
                }
            }
        }

        protected override void OnFinish(AchieveFinishType type)
        {
            // Settling while still working, that is within the limit, counts as success.
            if (type == AchieveFinishType.GamePlaySettle)
                SetAchieved(true, true);
        }
    }
}
