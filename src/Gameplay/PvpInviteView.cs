namespace Gameplay
{
    using System.Collections.Generic;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Locator for PvpInviteBhvr with no state of its own: it lists the friends, one of whom is
    /// invited to the room.
    /// </summary>
    public sealed class PvpInviteView : BehaviourLocator<PvpInviteView, PvpInviteBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PvpInviteBhvr.GroupKey.OnClose, CloseWindow);
            GetBhvr().RegisterMessageOneMessage(PvpInviteBhvr.GroupKey.OnInvite, OnInvite);
        }

        /// <summary>Opens the list of friends.</summary>
        public void Show()
        {
            OpenWindow();
            List<string> names = new List<string>();
            foreach (BaseData.FriendInfo friend in GameContext<FriendData>.instance.Friends.Values)
            {
                names.Add(friend.Name);
            }
            UITools.FillLabel(GetBhvr().FriendNames, string.Join("\n", names.ToArray()));
        }

        /// <summary>Invites the friend at index of the list.</summary>
        private void OnInvite(int index)
        {
            GameContext.GetInstance().GetPvp().InviteFriend(new List<uint>(GameContext<FriendData>.instance.Friends.Keys)[index]);
        }
    }
}
