/*
 * Shows the monthly sign-in window. Opening it refreshes the day cells and the chest icons from
 * NewSignInCsv. The Bhvr's SignToday message sends a sign-in request for the next day unless today
 * is already signed.
 */
namespace Gameplay
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class SignInPanel : BehaviourLocator<SignInPanel, SignInBhvr>
    {
        private int mAwardHigh;

        public SignInPanel()
        {
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(SignInBhvr.GroupKey.SignToday, SignToday);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>
        /// Fills the day cells (day 1 first) and the chests of the summed days (fewest days first)
        /// from the sign-in table and the player's sign-in state.
        /// </summary>
        public void Refresh()
        {
            SignInBhvr bhvr = GetBhvr();
            if (!isActive || bhvr == null)
            {
                return;
            }
            int day = 0;
            // Cells are numbered in hierarchy order, skipping the itemInfo cell. A cell gets a day
            // only while the table has an entry for the next day: with days 1 to 30 in the table
            // and 32 cells, the last two cells get no data.
            foreach (SignInDayItemCtrl item in bhvr.GetComponentsInChildren<SignInDayItemCtrl>(true))
            {
                if (item != bhvr.itemInfo && NewSignInCsv.Instance.GetDayInfoByDayIndex((uint)day + 1) != null)
                {
                    day++;
                    item.SetData(day);
                }
            }
            List<NewSignInCsv.SignInBoxData> boxes = NewSignInCsv.Instance.GetAllBoxDataList();
            // Sorted in place by RequireDay so that icons in hierarchy order get increasing day
            // counts. Icons or boxes beyond the shorter of the two lists are left out.
            boxes.Sort((a, b) => a.RequireDay.CompareTo(b.RequireDay));
            SignInBoxIconCtrl[] icons = bhvr.GetComponentsInChildren<SignInBoxIconCtrl>(true);
            for (int i = 0; i < icons.Length && i < boxes.Count; i++)
            {
                icons[i].SetDays(boxes[i].RequireDay);
            }
        }

        /// <summary>
        /// Signs today in; refused with a hint when today is already signed.
        /// </summary>
        public void SignToday()
        {
            CharacterSignInData signIn = GameContext.GetInstance().GetSignIn();
            if (signIn.IsTodaySigned())
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_SignInCantOverToday));
                return;
            }
            // Requests the day after the signed count: with 4 days signed, it asks for day 5.
            ChatRequester.RequestMonthSignIn(signIn.GetSiginedDays() + 1);
        }
    }
}
