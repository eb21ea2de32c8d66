using Gameplay;
using UnityEngine;

/// <summary>
/// Sits on an item icon; a click opens the item tip for the item it was given.
/// </summary>
public class ItemTipTrigger : MonoBehaviour
{
    private uint mItemULId;

    public void SetItemULId(uint itemULId)
    {
        mItemULId = itemULId;
    }

    void OnClick()
    {
        BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(EquipItem.GetEquipItemDataByULID(mItemULId));
    }
}
