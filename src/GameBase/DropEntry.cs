namespace GameBase
{
    /// <summary>
    /// One entry of a drop group: what kind of drop it is (DropItemType), the item id, the pickup
    /// that carries it and how many.
    /// </summary>
    public class DropEntry
    {
        public string dropItemType;
        public string dropItemId;
        public PickupObj.PickupType pickupType;
        public float count;
    }
}
