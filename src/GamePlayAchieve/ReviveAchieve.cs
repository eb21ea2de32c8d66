/*
 * Counts the main character's uses of CT_Fh props and becomes achieved on the third. The target of
 * 3 is fixed in code because LoadStaticData reads nothing. Settling before three uses leaves it
 * Failed.
 */
using UnityEngine;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class ReviveAchieve : BaseAchieve
    {
        private int mAchieveCount = 3;

        private int mCurCount;

        protected override void LoadStaticData(CSVTable at)
        {
        }

        protected override void OnStart()
        {
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnMainCharUseProp>(OnMainCharUseProp);
        }

        protected override void OnFinish(AchieveFinishType type)
        {
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnMainCharUseProp>(OnMainCharUseProp);
        }

        private void OnMainCharUseProp(int itemUniqueId)
        {
            if (!Working)
                return;

            // Uses after the third are ignored.
            if (mCurCount >= mAchieveCount)
                return;

            ItemType tmpType = ItemTypeUtil.ParseItemType((uint)itemUniqueId);
            if (tmpType == ItemType.CT_Fh)
            {
                mCurCount += 1;
                if (mCurCount == mAchieveCount)
                {
                    SetAchieved(true, true);
                }
            }
        }
    }
}
