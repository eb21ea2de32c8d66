/*
 * Maps the row's prop code to an item type the same way as the not-use variant, but here using a
 * prop of that type makes the achievement achieved. OnFinish only removes the listener, so a run
 * that settles without that use leaves it Failed.
 */
using UnityEngine;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class UseCunstomPropAchieve : BaseAchieve
    {
        public enum AchieveNotUseProp
        {
            Grenade = 1,            // 手雷
            Mine = 2,               // 地雷
            Cannon = 3,             // 迫炮
            Mad = 4,                // 疯狗
            AddHp = 5,              // 回血药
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
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnMainCharUseProp>(OnMainCharUseProp);
        }

        private void OnMainCharUseProp(int itemUniqueId)
        {
            if (!Working)
                return;

            ItemType tmpType = ItemTypeUtil.ParseItemType((uint)itemUniqueId);
            if (mType == tmpType)
            {
                // A single use of the matching type is enough.
                SetAchieved(true, true);
            }
        }
    }
}
