namespace UISystem
{
    /// <summary>
    /// The widgets of the SearchFriendPanel window's prefab.
    /// </summary>
    public class SearchFriendBhvr : UIBehavior
    {
    }
}
