namespace UISystem
{
    /// <summary>
    /// The widgets of the OtherInfo window's prefab.
    /// </summary>
    public class OtherInfoBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            OnAddFriend,
            OnPrivateChat,
        }

        /// <summary>What the player shows of itself: name, level, power, mood, head and frame.</summary>
        public UILabel Name;
        public UILabel Level;
        public UILabel Power;
        public UILabel Mood;
        public UISprite HeadIcon;
        public UISprite HeadBack;

        /// <summary>The add-friend button, hidden when the player is already a friend.</summary>
        public UnityEngine.GameObject AddFriendBtn;
    }
}
