namespace Gameplay
{
    using System.Collections.Generic;
    using UISystem;
    
    /// <summary>
    /// Settlement screen state. Fail and victory items are kept in separate lists.
    /// </summary>
    public sealed class PvpSettleView : BehaviourLocator<PvpSettleView, PVPSettleBhvr>
    {
        public List<PVPSettleFailItem> FailItems = new List<PVPSettleFailItem>();
        public List<PVPSettleVictoryItem> VictoryItems = new List<PVPSettleVictoryItem>();
        public bool IsWinner;
        public bool IsDraw;
        public bool IsRetired;
        public int ExpReward;
        private bool isOver;
        
        /// <summary>
        /// Plain accessor with no side effects; setting it does not refresh any UI.
        /// </summary>
        public bool IsOver
        {
            get
            {
                return this.isOver;
            }
            set
            {
                this.isOver = value;
            }
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PVPSettleBhvr.GroupKey.OnClose, OnClose);
        }

        /// <summary>Closing the settlement ends the match: the player is out of the room, back in the hall.</summary>
        private void OnClose()
        {
            CloseWindow();
            GameContext.GetInstance().GetPvp().OnPlayerStateChange(CharacterPvpData.PlayerState.EStateHold);
            GameFlow.ReturnToHall();
        }

        /// <summary>Opens the settlement.</summary>
        public void Show()
        {
            OpenWindow();
        }
    }
}
