namespace UISystem
{
    /// <summary>
    /// The widgets of the SocialSharePanel window's prefab.
    /// </summary>
    public class SocialShareBhvr : UIBehavior
    {
        /// <summary>The share buttons (message board, a friend) and close.</summary>
        public enum GroupKey
        {
            ShareImg,
            ShareToFriend,
            Close
        }

        public UIButton ShareImgBtn;
        public UIButton ShareToFriendImgBtn;
    }
}
