namespace UISystem
{
    /// <summary>
    /// The widgets of the SearchFriendPanel window's prefab.
    /// </summary>
    public class SearchFriendBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            OnSearch,
            OnAddFriend,
        }

        /// <summary>The name to look for.</summary>
        public UIInput SearchInput;

        /// <summary>The row of the player found, with its name and level.</summary>
        public UnityEngine.GameObject ResultObj;
        public UILabel ResultName;
        public UILabel ResultLevel;
    }
}
