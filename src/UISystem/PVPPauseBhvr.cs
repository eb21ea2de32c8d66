namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpPauseView window's prefab.
    /// </summary>
    public class PVPPauseBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnResume,
            OnQuit
        }
    }
}
