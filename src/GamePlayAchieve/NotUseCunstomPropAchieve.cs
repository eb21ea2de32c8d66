/*
 * Maps the row's prop code to an item type and fails as soon as the main character uses a prop of
 * that type. If the run settles without such a use, OnFinish marks it achieved.
 */
using UnityEngine;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class NotUseCunstomPropAchieve : BaseAchieve
    {
        public enum AchieveNotUseProp
        {
            Grenade = 1,
            Mine = 2,
            Cannon = 3,
            Mad = 4,
            AddHp = 5,
        }

        private ItemType mType;

        protected override void LoadStaticData(CSVTable at)
        {
            var type = (AchieveNotUseProp)CastUtil.ParseInt(at[mAchieveId]["achieve_reward"], 0);
            if (type == AchieveNotUseProp.Grenade)
            {
                mType = ItemType.CT_Lq;
            }
            else if (type == AchieveNotUseProp.Mine)
            {
                mType = ItemType.CT_Dl;
            }
            else if (type == AchieveNotUseProp.Cannon)
            {
                mType = ItemType.CT_Pt;
            }
            else if (type == AchieveNotUseProp.Mad)
            {
                mType = ItemType.CT_Fk;
            }
            else if (type == AchieveNotUseProp.AddHp)
            {
                mType = ItemType.CT_Hy;
            }
            else
            {
                // Codes outside 1 to 5 fall back to CT_Max.
                mType = ItemType.CT_Max;
            }
        }

        protected override void OnStart()
        {
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnMainCharUseProp>(OnMainCharUseProp);
        }

        protected override void OnFinish(AchieveFinishType type)
        {
            // The listener is removed before SetAchieved, and the Finish guard stops that second
            // call from running OnFinish again.
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnMainCharUseProp>(OnMainCharUseProp);
            if (type == AchieveFinishType.GamePlaySettle)
                SetAchieved(true, true);
        }

        private void OnMainCharUseProp(int itemUniqueId)
        {
            if (!Working)
                return;

            // The unique id is cast to uint and parsed into its item type before the compare.
            ItemType tmpType = ItemTypeUtil.ParseItemType((uint)itemUniqueId);
            if (mType == tmpType)
            {
                SetAchieved(false, true);
            }
        }
    }
}
