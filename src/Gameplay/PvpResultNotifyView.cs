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

        /// <summary>
        /// Shows the round result for the main player's camp: Success when its camp index won,
        /// otherwise Fail.
        /// </summary>
        public void Show(int succeedCampIndex)
        {
            NetGame.Player.NetPlayerPawnBase main = NetGame.NetShortcut.GetMainChar();
            if (main != null && (int)main.Camp == succeedCampIndex)
            {
                Result = NotifyResult.Success;
            }
            else
            {
                Result = NotifyResult.Fail;
            }
            OpenWindow();
        }
    }
}
