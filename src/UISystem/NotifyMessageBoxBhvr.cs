namespace UISystem
{
    /// <summary>
    /// The widgets of the NotifyMessageBox window's prefab.
    /// </summary>
    public class NotifyMessageBoxBhvr : UIBehavior
    {
        /// <summary>Shows the message.</summary>
        public UILabel MessageText;
        /// <summary>Seconds each message stays up.</summary>
        public float ShowTime;
    }
}
