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

        /// <summary>
        /// Opens the settlement of the match the team statistic holds: the main player's camp and
        /// the other camp, a row a player with its kills and deaths, whether the main player's camp
        /// won (no camp won, a negative index, is a draw) and the rank experience it gave.
        /// </summary>
        public void Show()
        {
            OpenWindow();
            NetGame.GamePlay.NetGameStatisticTeam statistic = (NetGame.GamePlay.NetGameStatisticTeam)NetGame.GamePlay.NetGameStatistic.Instance;
            NetGame.Player.NetPlayerPawnBase main = NetGame.NetShortcut.GetMainChar();
            IsDraw = statistic.VictoryCampIndex < 0;
            IsWinner = !IsDraw && main != null && statistic.IsCampSucceed(main.Camp);
            ExpReward = statistic.RankExp;
            // The rows add themselves as they are filled.
            VictoryItems.Clear();
            FailItems.Clear();
            PVPSettleBhvr bhvr = GetBhvr();
            bhvr.LeftList.SetData(new List<IEndlessDataProvider>(statistic.GetLeftCampDataList().ToArray()));
            bhvr.RightList.SetData(new List<IEndlessDataProvider>(statistic.GetRightCampDataList().ToArray()));
            UITools.FillLabel(bhvr.ResultText, IsDraw ? PvpResultNotifyView.NotifyResult.Draw : IsWinner ? PvpResultNotifyView.NotifyResult.Success : PvpResultNotifyView.NotifyResult.Fail);
            UITools.FillLabel(bhvr.ExpText, ExpReward);
        }
    }
}
