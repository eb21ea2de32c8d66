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
    }
}
