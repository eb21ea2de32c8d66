namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpInviteView window's prefab.
    /// </summary>
    public class PvpInviteBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnClose,
            OnInvite
        }

        /// <summary>The friends who can be invited, one a line, in the order OnInvite counts them.</summary>
        public UILabel FriendNames;
    }
}
