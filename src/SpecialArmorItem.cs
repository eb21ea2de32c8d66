/*
 * Fills one row of an endless list for an equipment item. SetData casts the provider to EquipItem
 * and hands it to Setdata. Setdata replaces the item with GameContext's record for the same
 * Uniqueid when one exists, fills the labels and icon, and switches the IsHave indicators.
 * BuySpecialArmor, ChangeSpecialArmor and Update all read the Equip field, so Setdata must run
 * before any of them.
 */
using UnityEngine;
using CSVData;
using Gameplay;
using UISystem;

public class SpecialArmorItem : EndlessItem
{
    public UISprite Icon;
    public UISprite BackIcon;
    public UILabel Name;
    public UILabel Info;
    public UILabel Times;
    public UIToggle CheckBox;

    public GameObject[] IsHave;
    private EquipItem Equip = null;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        EquipItem equip = dataOffer as EquipItem;
        Setdata( equip );
    }

    public void Setdata( EquipItem item )
    {
        // Prefers the record GameContext holds for this Uniqueid and falls back to the passed item
        // when the lookup returns null.
        Equip = GameContext.Instance.GetInspireByPoInfo(item.Uniqueid);
        if (Equip == null)
            Equip = item;
        if (Name != null)
        {
            Name.text = Equip.ItemInsp.GetName().ToString();
        }
        if (Icon != null)
        {
            UITools.FillSprite(Icon, Equip.ItemInsp.Icon2);
        }
        if (Info != null)
        {
            Info.text = Equip.ItemInsp.GetDesc();
        }
        if (GameContext.Instance.GetInspireByPoInfo(Equip.Uniqueid) != null)
        {
            if (CheckBox != null)
            {
                CheckBox.value = Equip.GetIsEquip > 0 ? true : false;
            }
        }

        // With a GameContext record, IsHave[0] shows when IsSuit is 0. IsHave[1] and [2] mark
        // equipped items with Suit true or false, and [3] and [4] mark unequipped ones. IsHave[5]
        // is hidden.
        if (GameContext.Instance.GetInspireByPoInfo(Equip.Uniqueid) != null)
        {
            Times.gameObject.SetActive(Equip.TimeType != 0);

            IsHave[0].SetActive(Equip.ItemInsp.IsSuit == 0);
            IsHave[5].SetActive(false);
            if (Equip.GetIsEquip != 0)
            {
                IsHave[1].SetActive(Equip.Suit);
                IsHave[2].SetActive(Equip.Suit == false);
                IsHave[3].SetActive(false);
                IsHave[4].SetActive(false);
            }
            else
            {
                IsHave[3].SetActive(Equip.Suit);
                IsHave[4].SetActive(Equip.Suit == false);
                IsHave[1].SetActive(false);
                IsHave[2].SetActive(false);
            }
        }
        else
        {
            // Without a record, indicators 0 to 4, 6 and 7 are hidden, so IsHave needs at least 8
            // entries. IsHave[5] reflects Suit, and Times shows only when IsSuit is 2.
            for (int i = 0; i < 5; i++)
                IsHave[i].SetActive(false);
            IsHave[5].SetActive(Equip.Suit == true);
            IsHave[6].SetActive(false);
            IsHave[7].SetActive(false);
            Times.gameObject.SetActive(Equip.ItemInsp.IsSuit == 2);
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void BuySpecialArmor()
    {
        SpecialArmorBuyBhvr.Instance.BuyArmor( Equip );
    }

    /// <summary>
    /// 穿戴属性装备
    /// </summary>
    public void ChangeSpecialArmor()
    {
        // Stays at enum value 0 when SuitType matches neither the border/body group nor the helmet
        // group.
        EEquipPos eEquipType = 0;
        if(Equip.ItemInsp.SuitType == (uint)ePartType.ePartType_BORDER ||
            Equip.ItemInsp.SuitType == (uint)ePartType.ePartType_BODY)
        {
            eEquipType = EEquipPos.EEquipPos_Shape;
        }
        else if (Equip.ItemInsp.SuitType == (uint)ePartType.ePartType_HelmetEvo || Equip.ItemInsp.SuitType == (uint)ePartType.ePartType_Helmet)
        {
            eEquipType = EEquipPos.EEquipPos_Cap;
        }

        // When checked, the item goes to the Ornament_1 slot and ClicWear is called for the part
        // slot. When unchecked, the item goes straight into the part slot.
        if(CheckBox.value)
        {
            GameContext.Instance.ChangeInspire(Equip.Uniqueid, EEquipPos.EEquipPos_Ornament_1);
            GameContext.Instance.ClicWear(eEquipType);
        }
        else
        {
            GameContext.Instance.ChangeInspire(Equip.Uniqueid, eEquipType);
        }
    }

    void Update()
    {
        if (SpecialArmorBhvr.Instance.IsActive())
        {
            // The countdown text is refreshed every frame only for items GameContext has a record
            // for and whose TimeType is nonzero.
            if (GameContext.Instance.GetInspireByPoInfo(Equip.Uniqueid) != null)
            {
                if(Equip.TimeType != 0)
                    this.Times.text = Equip.GetTime();
            }
        }
    }
}
