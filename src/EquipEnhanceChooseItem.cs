/*
 * Endless-list cell that shows one equip item for enhancement choice and keeps its ids.
 */
using UnityEngine;
using Gameplay;

public class EquipEnhanceChooseItem : EndlessItem,ObNPMemberBase {

    public EquipInfoBox EquipInfo;

    public UIToggle MyCheckBox;

    public uint Ulid;

    public uint TypeId;

    private EquipItem theData;



    public override void SetData(IEndlessDataProvider dataOffer)
    {
        EquipItem data = dataOffer as EquipItem;
        theData = data;
        EquipInfo.SetData(data);
        Ulid = data.TheId;
        TypeId = data.TypeId;
        // Cleared for each new item, so a reused cell does not carry over the previous item's
        // selection.
        MyCheckBox.value = false;
    }

    /// <summary>
    /// Redraws the stored item without touching the checkbox, so the current selection is kept.
    /// </summary>
    public override void UpdateUI()
    {
        if (theData==null)
        {
            return;
        }

        EquipInfo.SetData(theData);
        Ulid = theData.TheId;
        TypeId = theData.TypeId;
    }

    public void OnClick()
    {

    }

	
}
