namespace UISystem
{
    /// <summary>
    /// The widgets of the SystemShowPanel window's prefab.
    /// </summary>
    public class SystemShowBhvr : UIBehavior
    {
        public UILabel MsgText;
        /// <summary>Seconds each message stays up.</summary>
        public float ShowTime;
    }
}
