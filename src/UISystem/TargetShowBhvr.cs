namespace UISystem
{
    /// <summary>
    /// The widgets of the TargetShowPanel window's prefab.
    /// </summary>
    public class TargetShowBhvr : UIBehavior
    {
        /// <summary>The message labels, one per MessageInfo.FontIndex.</summary>
        public UILabel[] Labels;
        /// <summary>Seconds a message that is not static stays up.</summary>
        public float ShowTime;
    }
}
