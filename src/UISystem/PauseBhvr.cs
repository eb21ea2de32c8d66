namespace UISystem
{
    /// <summary>
    /// The widgets of the PauseView window's prefab.
    /// </summary>
    public class PauseBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnResume,
            OnQuit
        }
    }
}
