namespace Gameplay
{
    using UISystem;
    
    /// <summary>
    /// Match outcome shown by PVPResultNotifyBhvr.
    /// </summary>
    public sealed class PvpResultNotifyView : BehaviourLocator<PvpResultNotifyView, PVPResultNotifyBhvr>
    {
        public NotifyResult Result;
        
        public enum NotifyResult
        {
            Success,
            Fail,
            Draw
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PVPResultNotifyBhvr.GroupKey.OnClose, CloseWindow);
        }

        /// <summary>
        /// Shows the round result for the main player's camp: Draw when no camp won (a negative
        /// index), Success when its camp index won, otherwise Fail.
        /// </summary>
        public void Show(int succeedCampIndex)
        {
            NetGame.Player.NetPlayerPawnBase main = NetGame.NetShortcut.GetMainChar();
            if (succeedCampIndex < 0)
            {
                Result = NotifyResult.Draw;
            }
            else if (main != null && (int)main.Camp == succeedCampIndex)
            {
                Result = NotifyResult.Success;
            }
            else
            {
                Result = NotifyResult.Fail;
            }
            OpenWindow();
            UITools.FillLabel(GetBhvr().ResultText, Result);
        }
    }
}
