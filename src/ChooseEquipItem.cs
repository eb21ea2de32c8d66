/*
 * List rows and data for picking equipment and game zones. ChooseEquipItem shows one EquipItem
 * (level over max level, power, name and slot) and reports its TypeId to the choose-equip panel on
 * click. ChooseZoneFrame, when shown, wraps each public and private zone node in a ZoneInfoData
 * that points back to the frame and gives these to two EndlessLists. Each ChooseZoneItem renders
 * one and, on click, passes its zone through the frame to the login window.
 */
using System;
using CSVData;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public class ChooseEquipItem : EndlessItem, ObNPMemberBase
{
    public EquipInfoBox EquipInfo;
    public UILabel Level;
    public UILabel Power;
    public UILabel WeaponName;
    public UILabel EquipPos;
    public UIToggle CheckBox;

    public uint Ulid;
    public uint TypeId;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // Expects an EquipItem; Ulid and TypeId are kept for later clicks.
        var equipData = dataOffer as EquipItem;
        Ulid = equipData.ULID;
        TypeId = equipData.TypeID;
        SetData(equipData);
    }

    private void SetData(EquipItem equipData)
    {
        EquipInfo.SetData(equipData);
        // Shown as current over max, for example 3/10.
        Level.text = equipData.EquipLevel() + "/" + equipData.EquipMaxLevel();
        Power.text = equipData.EquipPower().ToString();
        WeaponName.text = equipData.mCfg.Name();
        // Slot text checks weapon, helmet and armor in that order; anything else takes the fourth
        // text.
        if (equipData.mCfg.IsWeapon())
        {
            EquipPos.text = StaticText.LoadString(StaticText.TextType.V781_LAU_MZ_WQ);
        }
        else if (equipData.mCfg.IsHelmet())
        {
            EquipPos.text = StaticText.LoadString(StaticText.TextType.V786_LAU_M_KJ);
        }
        else if (equipData.mCfg.IsArmor())
        {
            EquipPos.text = StaticText.LoadString(StaticText.TextType.V791_LAU_MZ_JJ);
        }
        else
        {
            EquipPos.text = StaticText.LoadString(StaticText.TextType.V796_LAU_MZ_HS);
        }
    }

	public void OnClick()
	{
        // Reports TypeId rather than Ulid.
        BehaviourLocator<ChooseEquipPanel, ChooseEquipBhvr>.GetInstance().SetCurToggled(TypeId);
	}
}

public class ZoneInfoData : IComparable<ZoneInfoData>, IEndlessDataProvider
{
    public CharacterZoneInfo.ZoneInfoNode Data;
    public ChooseZoneFrame mParent;

    /// <summary>
    /// The wrapper is its own data, so items cast it back to ZoneInfoData.
    /// </summary>
    public object GetData()
    {
        return this;
    }

    /// <summary>
    /// Returns 0 for every pair, so a comparison sort treats all zones as equal.
    /// </summary>
    public int CompareTo(ZoneInfoData other)
    {
        return 0;
    }
}

public class ChooseZoneFrame : MonoBehaviour, ObNPMemberBase
{
    public EndlessList MyZoneEndlessList;
    public EndlessList AllZoneEndlessList;

    /// <summary>
    /// Activates the frame before filling the lists, public first and then private; each Show
    /// rebuilds both lists from CharacterZoneInfo.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        PublicZoneListSetData();
        PrivateZoneListSetData();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>A zone item was clicked: the login window takes the zone.</summary>
    public void SelectZone(CharacterZoneInfo.ZoneInfoNode zone)
    {
        BehaviourLocator<LoginWindow, UISystem.LoginBhvr>.GetInstance().OnZoneSelected(zone);
    }

    private void PrivateZoneListSetData()
    {
        List<CharacterZoneInfo.ZoneInfoNode> list = CharacterZoneInfo.GetPrivateZoneInfo();
        List<IEndlessDataProvider> datas = new List<IEndlessDataProvider>();
        for (int i = 0; i < list.Count; ++i)
        {
            // mParent lets a list item call this frame's SelectZone without a lookup.
            var data = new ZoneInfoData();
            data.Data = list[i];
            data.mParent = this;
            datas.Add(data);
        }

        MyZoneEndlessList.SetData(datas);
    }

    private void PublicZoneListSetData()
    {
        List<CharacterZoneInfo.ZoneInfoNode> list = CharacterZoneInfo.GetPublicZoneInfo();
        List<IEndlessDataProvider> datas = new List<IEndlessDataProvider>();
        for (int i = 0; i < list.Count; ++i)
        {
            var data = new ZoneInfoData();
            data.Data = list[i];
            data.mParent = this;
            datas.Add(data);
        }

        AllZoneEndlessList.SetData(datas);
    }
}

/// <summary>
/// One zone of ChooseZoneFrame's lists: its number, name and state; a click picks it.
/// </summary>
public class ChooseZoneItem : EndlessItem
{
    public UILabel ZoneNumber;
    public UILabel ZoneName;
    public UILabel ZoneState;

    private ZoneInfoData mData;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        mData = dataOffer as ZoneInfoData;
        UISystem.UITools.FillLabel(ZoneNumber, mData.Data.ZoneId);
        UISystem.UITools.FillLabel(ZoneName, mData.Data.ZoneName);
        UISystem.UITools.FillLabel(ZoneState, LoginWindow.ZoneStateText(mData.Data.ZoneState));
    }

    /// <summary>
    /// Needs SetData first, because mData is null until then.
    /// </summary>
    public void OnClick()
    {
        mData.mParent.SelectZone(mData.Data);
    }
}
