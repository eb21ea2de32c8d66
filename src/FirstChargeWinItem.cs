/*
 * Shows one reward entry: SetData builds an EquipItem from a type id, fills its icon, count and
 * optional quality background, and shows the object. The click handlers reuse that item for the
 * info window, and for a tip anchored at pos or at this object when pos is unassigned.
 */
using UnityEngine;
using Gameplay;

public class FirstChargeWinItem : MonoBehaviour {
    public UISprite Icon;
    public UILabel Number;
    public Transform pos;
    public UISprite BackColor;

    EquipItem curEquipItem;

    public void SetData(uint itemTypeId, uint count)
    {
        gameObject.SetActive(true);
        curEquipItem = new EquipItem(itemTypeId);
        UISystem.UITools.FillSprite(Icon, curEquipItem.equip.icon);
        Number.text = count.ToString();

        if(BackColor != null)
        {
            UISystem.UITools.FillSprite(BackColor, curEquipItem.GetQualityColor());
        }
    }

    public void OnClickInfo()
    {
        if (curEquipItem != null)
            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(curEquipItem);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickTipBtn()
    {
        EquipItem link =curEquipItem;

        if (pos != null)
            BehaviourLocator<TipView, TipBhvr>.GetInstance().ShowTip(link, pos);
        else
            BehaviourLocator<TipView, TipBhvr>.GetInstance().ShowTip(link, gameObject.transform);
    }
}
