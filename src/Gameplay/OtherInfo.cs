/*
 * Shows another player's profile, tracked by followTargetId, with add-friend and private-chat
 * buttons. ShowInfo asks the data hub for the player's info and passes itself as the callback, so
 * info that is not cached yet is filled in when it arrives.
 */
using UnityEngine;
using UISystem;
namespace Gameplay
{
    public sealed class OtherInfo : BehaviourLocator<OtherInfo, OtherInfoBhvr>
    {
        //当前跟随目标ID
        private uint followTargetId = 0;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(OtherInfoBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessage(OtherInfoBhvr.GroupKey.OnAddFriend, OnAddFriend);
            GetBhvr().RegisterMessage(OtherInfoBhvr.GroupKey.OnPrivateChat, OnPrivateChat);
        }

        /// <summary>Opens the window on the player's information.</summary>
        public void LookupInfoWindows(uint cid)
        {
            followTargetId = cid;
            OpenWindow();
            ShowInfo(cid);
        }

        /// <summary>
        /// Shows what has come of the followed player; what has not come is asked for, and shown
        /// when it comes.
        /// </summary>
        private void ShowInfo(uint cid)
        {
            BaseData.PlayerFullInfo info = GameContext.GetInstance().GetOtherPlayerInfo(cid, ShowInfo);
            OtherInfoBhvr bhvr = GetBhvr();
            // A late answer for a player other than the one now followed is ignored, so it does
            // not overwrite the profile on screen.
            if (info == null || cid != followTargetId || bhvr == null)
            {
                return;
            }
            UITools.FillLabel(bhvr.Name, info.mCName);
            UITools.FillLabel(bhvr.Level, info.mLevel);
            UITools.FillLabel(bhvr.Power, info.Power);
            UITools.FillLabel(bhvr.Mood, info.mMoodMsg);
            UITools.FillSprite(bhvr.HeadIcon, info.mHead != null ? info.mHead.icon : string.Empty);
            UITools.FillSprite(bhvr.HeadBack, info.mFrame != null ? info.mFrame.icon : string.Empty);
            // The add-friend button is hidden for a friend and for the player's own id.
            UITools.SetActive(bhvr.AddFriendBtn, !GameContext.GetInstance().IsFriend(cid) && cid != GameContext.GetInstance().Cid);
        }

        private void OnAddFriend()
        {
            ChatRequester.RequestRequestFriend(string.Empty, followTargetId);
            // The button is hidden right after the request so the same request is not sent twice
            // from this window.
            UITools.SetActive(GetBhvr().AddFriendBtn, false);
        }

        /// <summary>Leaves the information for a private chat with the player.</summary>
        private void OnPrivateChat()
        {
            CloseWindow();
            BehaviourLocator<FriendsWindow, FriendsBhvr>.GetInstance().OpenPrivateChatWin(followTargetId);
        }
    }
}
