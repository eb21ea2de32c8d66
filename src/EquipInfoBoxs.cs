/*
 * Fills one equipment cell of an endless list from an EquipItem, plus a compact entry type that
 * shows star pips. EquipInfoBoxs.SetData is the entry point. It switches between the empty and
 * filled states, stores the item in data, then fills each assigned widget. Update then refreshes
 * the limited-time countdown every frame from that stored item. The enhancement hints ask the
 * enhance window whether the item counts as new, and the bag hint also needs the item to sit in
 * one of five equip slots.
 */
using UnityEngine;
using Gameplay;

public class EquipInfoBoxs : EndlessItem
{
    public UISprite Grade;
    public UILabel Level;
    public UISprite StarSprite;
    public GameObject NullToHide;
    public GameObject NoWeaponObj;
    public UISprite Icon;         //物品图标
    public UISprite BackIcon;   //背景品质图标
    public UILabel EquipName;  //装备名字
    public UILabel Power;
    public EquipItem data;
    public UILabel StarAdd;   //+n
    public GameObject[] EquipPosIcon;
    public UILabel Plus;
    public GameObject PlusGameObject;
    public GameObject RetTip; //有装备可以强化
    public GameObject BagRetTip; //背包里的装备是否可以强化的提示
    public UILabel Piece;
    public UILabel TimeStamp;
    public GameObject TimeLimit;
    public UILocalize timeTxt;
    public GameObject hasNewWeapon;
    
    /// <summary>
    /// Order matters: values 0 to 4 are used as indices into EquipPosIcon, and ENull (5) lies past
    /// the five slots.
    /// </summary>
    private enum EquipPos
    {
        EMain01,
        EMain02,

        ESub01,
        ESub02,
        ESub03,

        ENull
    }
	
	        /// <summary>
	        /// The as cast turns any provider that is not an EquipItem into null, which shows the
	        /// empty state.
	        /// </summary>
	        public override void SetData(IEndlessDataProvider dataOffer)
        {
            EquipItem Item = dataOffer as EquipItem;
            SetData(Item);
        }
    public void Update()
    {
        if(data != null)
        {
            TimeKeeping();
        }
    }

    /// <summary>
    /// Acts only while GameContext returns a non-empty time message for the item. A Day, Hour or
    /// Minute unit switches the localized unit label, any other unit leaves its key as it was, and
    /// the stamp takes the message text.
    /// </summary>
    void TimeKeeping()
    {
        if (GameContext.GetInstance().GetItemTimeMessage(data) != string.Empty)
        {
            switch (GameContext.GetInstance().Unit)
            {
                case ResetTimer.TimeType.Day: timeTxt.key = StaticText.PlayerUI_Day; timeTxt.Refresh(); break;
                case ResetTimer.TimeType.Hour: timeTxt.key = StaticText.PlayerUI_Hour; timeTxt.Refresh(); break;
                case ResetTimer.TimeType.Minute: timeTxt.key = StaticText.PlayerUI_Minute; timeTxt.Refresh(); break;
            }

            TimeStamp.text = GameContext.GetInstance().GetItemTimeMessage(data);
        }
    }
    
    /// <summary>
    /// A null item shows NullToHide and hides NoWeaponObj, but only when NullToHide is assigned,
    /// and returns before data is set, so the previously stored item stays in data. Icon, Plus,
    /// PlusGameObject and TimeLimit are used without null checks; the other widgets are optional.
    /// </summary>
    public void SetData(EquipItem item)
    {
        if (item == null)
        {
            if (NullToHide != null)
            {
                NoWeaponObj.SetActive(false);
                NullToHide.SetActive(true);
            }
            return;           
        }
        else
        {
            if (NullToHide != null)
            {
                NoWeaponObj.SetActive(true);
                NullToHide.SetActive(false);
            }
        }

        if (hasNewWeapon != null)
        {
            if(item.newItem)
                hasNewWeapon.SetActive(true);
            else
                hasNewWeapon.SetActive(false);
        }

        data = item;

        // The time-limit marker shows only for a positive limitTime.
        if (data.limitTime <= 0)
        {
            TimeLimit.gameObject.SetActive(false);
        }
        else
        {
            TimeLimit.gameObject.SetActive(true);
        }        
        UISystem.UITools.FillSprite(Icon, item.equip.icon); 

        SetStarSprite(item.GetStarLevel());

        // The text is written even at zero, but its container shows only from enhanceLv 1 upward.
        Plus.text = item.enhanceLv.ToString();
        if (item.enhanceLv <= 0)
        {
            PlusGameObject.SetActive(false);
        }
        else
        {
            PlusGameObject.SetActive(true);
        }
        
        if (Level != null)
        {
            Level.text = item.GetLv().ToString();
        }

        if (Grade != null)
        {
            UISystem.UITools.FillSprite(Grade, item.equip.Quantity_Grade());
        }

        if(EquipName != null)
        {
            EquipName.text = item.equip.GetName();
        }

        if(Power != null)
        {
            Power.text = item.GetCombat().ToString();
        }
        
        if (EquipPosIcon != null)
        {
            // Only the icon whose index equals the slot is shown; ESub01 (2) lights
            // EquipPosIcon[2] alone, and ENull matches none of five icons.
            EquipPos posIndex = GetPosEnum(item);
            for (int i = 0; i < EquipPosIcon.Length; ++i)
                EquipPosIcon[i].SetActive(i == (int)posIndex);
        }

        if (BackIcon != null)
        {
            UISystem.UITools.FillSprite(BackIcon, item.GetQualityIconByIndex((int)item.GetCurrentQuality()));
        }

        if(Piece != null)
        {
            Piece.text = item.equipSoulNum.ToString();
        }

        // Shown only when the enhance window reports the item as new and the item itself wants an
        // enhance tip.
        if (RetTip != null)
        {
            if (BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().HasNewEquip(item))
                RetTip.SetActive(item.IsEnhanceTip());
            else
                RetTip.SetActive(false);
        }

        // Adds one condition to the rule above: items that map to no equip slot never show the bag
        // hint.
        if (BagRetTip != null)
        {
            if (GetPosEnum(item) != EquipPos.ENull)
            {
                if (BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().HasNewEquip(item))
                    BagRetTip.SetActive(item.IsEnhanceTip());
                else
                    BagRetTip.SetActive(false);
                    
            }
            else
                BagRetTip.SetActive(false);
        }
    }
    
    
    /// <summary>
    /// Each case compares against one below the EEquipPos value, so a stored position is one less
    /// than its EEquipPos member; anything unmatched gives ENull.
    /// </summary>
    private static EquipPos GetPosEnum(EquipItem item)
    {
        EquipPos result;
        EEquipPos enumPos = (EEquipPos)(int)item.equipPos;
        switch (enumPos)
        {
            case EEquipPos.EEquipSubWeapon1-1:
                result = EquipPos.ESub01;
                break;
            case EEquipPos.EEquipSubWeapon2-1:
                result = EquipPos.ESub02;
                break;
            case EEquipPos.EEquipSubWeapon3-1:
                result = EquipPos.ESub03; 
                break;
            case EEquipPos.EEquipMainWeapon1-1:
                result = EquipPos.EMain01; 
                break;
            case EEquipPos.EEquipMainWeapon2-1:
                result = EquipPos.EMain02; 
                break;
            default:
                result = EquipPos.ENull; 
                break;
        }
        return result;
    }

    /// <summary>
    /// Needs data set by SetData; sends the enhance lookup before opening the enhance flow for this
    /// item.
    /// </summary>
    public void OnEnhanceLevelUpClick()
    {
        EquipStore.SendLookUpEnhance(data.equipId);
        BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().BeginEnhanceWithEquip(data);   //返还的装备强化
    }

    /// <summary>
    /// The sprite name is StaticText.IconEquipStar formatted with the star level.
    /// </summary>
    private void SetStarSprite(uint StarLevel)
    {
        if (StarSprite != null)
        {
            string format = StaticText.IconEquipStar;
            string name = string.Format(format, StarLevel);
            UISystem.UITools.FillSprite(StarSprite, name);
        }
    }
}


#region EquipNewBoxItem
public class EquipNewBoxItem : EndlessItem
{
    public UISprite Grade;
    public UISprite Icon;
    public UILabel EquipName;
    public GameObject[] Stars;
    public UILabel Count;

    private EquipItem[] EquipInfo;

    /// <summary>
    /// Fills icon, name and grade without null checks, picks the count text from the raw star
    /// value, then lights pips up to the bound GetStar derives from it.
    /// </summary>
    public void SetData(EquipItem Item,uint stars)
    {
        UISystem.UITools.FillSprite(Icon, Item.equip.icon);
        EquipName.text = Item.equip.GetName();
        UISystem.UITools.FillSprite(Grade, Item.equip.Quantity_Grade());
        
        Count.text = GetCount(stars);

        // Every entry is toggled; a bound of 3, for example, lights indices 0, 1 and 2.
        for(int i =0;i<Stars.Length;++i)
        {
            if (i < GetStar(stars))
            {
                Stars[i].SetActive(true);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Values up to EquipStarLowTopLimit pass through unchanged. Above that and below
    /// EquipStarMidLowTopLimit they give EquipStarMidLowLimit. Values from EquipStarMidTopLimit
    /// through EquipStarHighLowLimit give EquipStarHighStarLowLimit, and any other value gives
    /// EquipStarHighStarTopLimit.
    /// </summary>
    uint GetStar(uint Star)
    {
        if(Star <= (uint)ConstInGame.EquipStarLowTopLimit)
        {
            return Star;
        }

        if(Star > (uint)ConstInGame.EquipStarLowTopLimit && Star < (uint)ConstInGame.EquipStarMidLowTopLimit)
            return (uint)ConstInGame.EquipStarMidLowLimit;
        
        if(Star >= (uint)ConstInGame.EquipStarMidTopLimit && Star <= (uint)ConstInGame.EquipStarHighLowLimit)
            return (uint)ConstInGame.EquipStarHighStarLowLimit;

        return (uint)ConstInGame.EquipStarHighStarTopLimit;
    }

    /// <summary>
    /// Only exact matches get text: the low or mid-low limit gives Equip_EquipTen, the mid-top or
    /// high-low limit gives Equip_EquipFif, and other values leave the count empty.
    /// </summary>
    private string GetCount (uint Star)
    {
        if (Star == (uint)ConstInGame.EquipStarLowLimit || Star == (uint)ConstInGame.EquipStarMidLowLimit)
        {
            return StaticText.Equip_EquipTen;
        }
        
        if (Star == (uint)ConstInGame.EquipStarMidTopLimit || Star == (uint)ConstInGame.EquipStarHighLowLimit)
        {
            return StaticText.Equip_EquipFif;
        }

        return string.Empty;
    }
}
#endregion
