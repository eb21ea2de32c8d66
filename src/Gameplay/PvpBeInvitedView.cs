/*
 * Shows an incoming PvP invitation and answers it. Show opens the window with the first inviter's
 * name and starts a timer. Tick adds frame time while the invitation is showing, and refuses it
 * once showDuration has passed. The accept and refuse buttons answer through ChatRequester or
 * through the shared Pvp data.
 */
namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpBeInvitedView : BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>
    {
        private bool isShowing;
        private float elapsedTime;
        /// <summary>
        /// Seconds, taken from the constant table; Tick refuses only when the elapsed time is
        /// strictly greater than this.
        /// </summary>
        private float showDuration = ConstantTable.nif(146996);

        /// <summary>Takes the invitation down.</summary>
        public void Close()
        {
            // Clearing isShowing stops the timer in Tick, so a closed invitation is not refused
            // later.
            isShowing = false;
            CloseWindow();
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PvpBeInvitedBhvr.GroupKey.OnAccept, OnAccept);
            GetBhvr().RegisterMessage(PvpBeInvitedBhvr.GroupKey.OnRefuse, OnRefuse);
        }

        /// <summary>Shows the first invitation of the player's invite list.</summary>
        public void Show()
        {
            isShowing = true;
            elapsedTime = 0f;
            OpenWindow();
            // Reads inviteList[0], so the list must hold at least one entry when Show is called.
            UITools.FillLabel(GetBhvr().InviterName, GameContext.GetCharacterData().inviteList[0].PlayerName);
        }

        /// <summary>Accepts the first invitation; the answer (ArenaQueuePacket) brings the room.</summary>
        private void OnAccept()
        {
            ChatRequester.SendFriIdInviteResponse(GameContext.GetCharacterData().inviteList[0].cid, true);
            // The whole invite list is emptied, not only the entry that was answered.
            GameContext.GetCharacterData().inviteList.Clear();
        }

        private void OnRefuse()
        {
            GameContext.GetInstance().GetPvp().DenyAllInviteMsg();
        }

        /// <summary>An invitation not answered within showDuration is refused.</summary>
        public override void Tick()
        {
            base.Tick();
            if (isShowing)
            {
                // Time.deltaTime is scaled game time, so the countdown follows the game's time
                // scale.
                elapsedTime += Time.deltaTime;
                if (elapsedTime > showDuration)
                {
                    OnRefuse();
                }
            }
        }
    }
}
