/*
 * Shows one mercenary in the pet-slot chooser list and sends the equip requests when it is chosen.
 * SetData reads the slot being edited from the MercenaryChoose window, marks whether this
 * mercenary is already worn, and fills the icon, name and stars. SendChangeMsg then unequips,
 * swaps or equips through ChatRequester, depending on where this mercenary currently sits.
 */
using Gameplay;
using CSVData;
using UnityEngine;
using UISystem;

public partial class MercenaryChooseItem : EndlessItem
{
    private EquipItem mEquip;
    private EEquipPos mChosenPetPos;
    public GameObject InPosition, ChosenFrameIcon, OffPosition, ClickToChoose, ClickToExChange;
    public UIToggle CheckBox;
    public GameObject EquipedBox;
    public UISprite MercenaryIcon;
    public UILabel MercenaryName;
    public UILabel MercenarySpecialDesc;
    public GameObject StarObj;
    public GameObject MoonObj;
    public GameObject[] Stars, Moons;


    public override void SetData(IEndlessDataProvider dataOffer)
    {
        EquipItem equip = dataOffer as EquipItem;
        SetData(equip);
    }

    public void SetData(EquipItem equip)
    {
        mEquip = equip;

        // Captured at SetData time and used later by SendChangeMsg.
        mChosenPetPos = BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>.GetInstance().EquipPos;
        if (!GameContext.GetInstance().IsWornAtBagPos(mEquip.BagPos))
        {
            ClickToChoose.SetActive(true);
        }
        else
        {
            ClickToChoose.SetActive(false);
        }

        EquipedBox.SetActive(GameContext.GetInstance().IsWornAtBagPos(mEquip.BagPos));
        UpDataUI();
    }

    /// <summary>Shows the mercenary's icon, name and stars.</summary>
    private void UpDataUI()
    {
        UITools.FillSprite(MercenaryIcon, mEquip.ItemBase.Icon);
        UITools.FillLabel(MercenaryName, mEquip.ItemBase.Name());
        // Stars[i] shows when i is below the star count, so 3 stars with five objects lights the
        // first three.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < mEquip.Star);
        }
    }

    public void SetToggleValue(bool isCheck)
    {
    }

    public void SendChangeMsg()
    {
        // If this mercenary is already in the chosen slot, the click unequips it by wearing it at
        // Equip_Unknow.
        if ((uint)mChosenPetPos == mEquip.EquipPos)
        {
            ChatRequester.WearEquip(mEquip.BagPos, EEquipPos.Equip_Unknow);
            GameContext.GetInstance().CharacterSecondarySkillSet(mChosenPetPos);

        }
        else if (GameContext.GetInstance().IsWornAtBagPos(mEquip.BagPos) && (uint)mChosenPetPos != mEquip.EquipPos)
        {
            // If it is worn in another slot, whoever holds the chosen slot is sent to this
            // mercenary's current slot, and then this one takes the chosen slot. Only PetPos1 to
            // PetPos3 are handled; any other chosen slot sends just the second request.
            EquipItem equip1 = GameContext.GetInstance().GetEquipedAbstractEquipByPos(EEquipPos.PetPos1);
            EquipItem equip2 = GameContext.GetInstance().GetEquipedAbstractEquipByPos(EEquipPos.PetPos2);
            EquipItem equip3 = GameContext.GetInstance().GetEquipedAbstractEquipByPos(EEquipPos.PetPos3);

            if (mChosenPetPos == EEquipPos.PetPos1 && equip1 != null)
            {
                ChatRequester.WearEquip(equip1.BagPos, (EEquipPos)mEquip.EquipPos);
            }
            if (mChosenPetPos == EEquipPos.PetPos2 && equip2 != null)
            {
                ChatRequester.WearEquip(equip2.BagPos, (EEquipPos)mEquip.EquipPos);
            }
            if (mChosenPetPos == EEquipPos.PetPos3 && equip3 != null)
            {
                ChatRequester.WearEquip(equip3.BagPos, (EEquipPos)mEquip.EquipPos);
            }

            ChatRequester.WearEquip(mEquip.BagPos, mChosenPetPos);
        }
        else
        {
            // If it is not worn, the current occupant's position is cleared locally before the
            // request, with no separate server call for it.
            EquipItem equip = GameContext.GetInstance().GetEquipedAbstractEquipByPos(mChosenPetPos);
            if (equip != null)
            {
                equip.EquipPos = (uint)EEquipPos.Equip_Unknow;
            }
            ChatRequester.WearEquip(mEquip.BagPos, mChosenPetPos);
        }
    }
}
