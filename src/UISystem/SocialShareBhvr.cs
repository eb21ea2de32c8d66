namespace UISystem
{
    /// <summary>
    /// The widgets of the SocialSharePanel window's prefab.
    /// </summary>
    public class SocialShareBhvr : UIBehavior
    {
        public UIButton ShareImgBtn;
        public UIButton ShareToFriendImgBtn;
    }
}
