namespace Gameplay
{
    /// <summary>
    /// One slot of the item filter cache.
    /// </summary>
    public sealed class ItemSlot : ObClassBase
    {
    }
}
