namespace UISystem
{
    /// <summary>
    /// The widgets of the OutlandPortalWindow window's prefab.
    /// </summary>
    public class OutlandPortalBhvr : UIBehavior
    {
        /// <summary>One portal of the outland map; OutlandPortalWindow keys its unlock check and click action by it.</summary>
        [System.Serializable]
        public class OutlandItem
        {
        }
    }
}
