namespace Gameplay
{
    /// <summary>
    /// The current character's store of type T (its InventoryData, its EquipStore, ...); null before
    /// a character has entered the game.
    /// </summary>
    public static class GameContext<T> where T : class
    {
        public static T instance
        {
            get
            {
                CharacterDataHub hub = GameContext.GetInstance();
                return hub != null ? (T)hub.GetStore(typeof(T)) : null;
            }
        }
    }
}
