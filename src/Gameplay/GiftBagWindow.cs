/*
 * Shows the items of a sign-in box and the days still needed for it, then opens; the hide button
 * closes it.
 */
namespace Gameplay
{
    public sealed class GiftBagWindow : BehaviourLocator<GiftBagWindow, GiftBagBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(GiftBagBhvr.GroupKey.Hide, CloseWindow);
        }

        /// <summary>Opens the sign-in box window for the box given after needDays days.</summary>
        public void ShowSignInBox(ItemPropGift.SignInBoxData boxData, int needDays)
        {
            UISystem.UITools.FillLabel(GetBhvr().NeedDay, needDays);
            FirstChargeWinItem[] items = GetBhvr().item;
            for (int i = 0; i < items.Length; i++)
            {
                // A slot past the pack's item list is hidden; each shown slot takes the type id
                // and the count at the same index of the pack's two lists.
                if (i < boxData.Pack.TypeIdList.Count)
                {
                    items[i].SetData(boxData.Pack.TypeIdList[i], boxData.Pack.CountList[i]);
                }
                else
                {
                    items[i].Hide();
                }
            }
            OpenWindow();
        }
    }
}
