/*
 * Shows one material a hole upgrade needs, with its icon and a held/needed count that turns red
 * when short. A click opens the item tips window for that material.
 */
using UnityEngine;
using Gameplay;

public class EquipCompUpMaterialItem : MonoBehaviour {
    public UISprite Icon;
    public UILabel NumberLabel;
    EquipItem.HoleNeedMaterailData mData;
    public void SetData(EquipItem.HoleNeedMaterailData data)
    {
        mData = data;

        EquipItem jundata = new EquipItem(mData.ItemTypeId);

       
        UISystem.UITools.FillSprite(Icon,data.Icon);
       // Three held of five needed shows "3/5" in dark red, and five of five shows it in white.
       if (data.CurNumber < data.NeedNumber)
       {
           NumberLabel.color = new Color(193.0f/255.0f,0.0f,0.0f);
       }
       else
       {
           NumberLabel.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
       }
       NumberLabel.text = data.CurNumber + "/" + data.NeedNumber;
       

    }

    public void OnClickTips()
    {
        // Before SetData has run there is no material, so a click does nothing.
        if (mData == null)
        {
            return;
        }
        EquipItem junqiData = new EquipItem(mData.ItemTypeId);
        // The tips item carries the held count rather than the needed one.
        junqiData.TheNum = SecureUInt.FromValue(mData.CurNumber);
        BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(junqiData);
       
    }
}
