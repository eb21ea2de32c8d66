using System.Collections.Generic;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Keeps a ticket per player the level waits for. When every ticket has joined and loaded, the
    /// gameplay starts loading the level's resources.
    /// </summary>
    public class TicketGuard
    {
        private SwitchRegistry mLevel;
        private Dictionary<uint, PlayerTicket> mTickets = new Dictionary<uint, PlayerTicket>();
        private int mStartPointIndex;

        public TicketGuard(SwitchRegistry level)
        {
            mLevel = level;
        }

        /// <summary>
        /// The tickets by character id.
        /// </summary>
        public Dictionary<uint, PlayerTicket> Tickets
        {
            get { return mTickets; }
        }

        /// <summary>
        /// Which of the camp's start points the players respawn at.
        /// </summary>
        public int StartPointIndex
        {
            get { return mStartPointIndex; }
            set { mStartPointIndex = value; }
        }

        /// <summary>
        /// One ticket for the level's main player.
        /// </summary>
        public void LoadTicketsFromInitParam(GamePlayInitParam param)
        {
            mTickets.Clear();
            mTickets.Add(param.MainCid, new PlayerTicket(param.MainCid));
        }

        public PlayerTicket GetTicket(uint cid)
        {
            PlayerTicket ticket;
            mTickets.TryGetValue(cid, out ticket);
            return ticket;
        }

        /// <summary>
        /// The player's pawn has loaded; when it was the last one the resources start loading.
        /// </summary>
        public void PlayerLoadFinish(uint cid)
        {
            PlayerTicket ticket = GetTicket(cid);
            if (ticket == null || ticket.mLoaded)
            {
                return;
            }
            ticket.mLoaded = true;
            if (IsAllPlayersLoadFisnished() && mLevel.GetGamePlay() != null)
            {
                mLevel.GetGamePlay().AllPlayersLoadFinished();
            }
        }

        public bool IsAllPlayersLoadFisnished()
        {
            foreach (PlayerTicket ticket in mTickets.Values)
            {
                if (!ticket.mJoined || !ticket.mLoaded)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
