/*
 * Fills one list cell from an EquipItem: icon, stars, level, grade, name, combat value, equipped
 * marker, slot icon and colour background. Most widgets are checked for null before use, so
 * prefabs may leave those fields unassigned. A null item only hides NullToHide and keeps the
 * previous item, which OnClickTipBtn still uses to open the tips window.
 */
using UnityEngine;
using UISystem;
using Gameplay;

public class EquipInfoBox : EndlessItem
{
    /// <summary>
    /// 宽图标
    /// </summary>
    public bool IsWideIcon = false;

    /// <summary>
    /// 品阶
    /// </summary>
    public UILabel Grade;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel Level;

    /// <summary>
    /// 星级标
    /// </summary>
    public GameObject[] Stars;

    /// <summary>
    /// 空
    /// </summary>
    public GameObject NullToHide;

    /// <summary>
    /// 图标
    /// </summary>
    public UISprite Icon;

    /// <summary>
    /// Background sprite filled from the item's colour level.
    /// </summary>
    public UISprite BackIcon;

    /// <summary>
    /// 装备名
    /// </summary>
    public UILabel EquipName;

    /// <summary>
    /// 装备是否已装备了
    /// </summary>
    public GameObject IsInEquipLibObj;

    /// <summary>
    /// 是否已装备
    /// </summary>
    public GameObject IsEquipMent;

    /// <summary>
    /// 装备位置Icon
    /// </summary>
    public GameObject[] EquipPosIcon;

    /// <summary>
    /// 战力
    /// </summary>
    public UILabel Power;

    public GameObject PowerLabel;

    public GameObject DefenLabel;

    /// <summary>
    /// Both data and ItemInfo are set to the last non-null item passed to SetData.
    /// </summary>
    public EquipItem data;

    /// <summary>
    /// Starts as a new item, so OnClickTipBtn passes its null check before any SetData.
    /// </summary>
    public EquipItem ItemInfo = new EquipItem();


    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // A provider that is not an EquipItem becomes null through the as cast, which hides the
        // cell content.
        EquipItem itemdata = dataOffer as EquipItem;
		SetData(itemdata);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="item"></param>
    public void SetData(EquipItem item)
    {
        if (item == null)
        {
            if (this.NullToHide != null)
            {
                this.NullToHide.SetActive(false);
            }
            return;
        }
        ItemInfo = item;
        if (this.NullToHide != null)
        {
            this.NullToHide.SetActive(true);
        }

        data = item;
		#region 装备图标

		// Wide cells take iconWide; others take iconId.
		if (IsWideIcon)
		{
			if (Icon != null)
				UITools.FillSprite(Icon, item.ItemXmlData.iconWide);
		}
		else
		{
			if (this.Icon != null)
				UITools.FillSprite(Icon, item.ItemXmlData.iconId);
		}

		#endregion
		#region 星级

		if (Stars != null && Stars.Length > 0)
        {
            // The first StarLevel entries turn on and the rest turn off; with five stars and
            // StarLevel 3, entries 0 to 2 show. Every entry must be non-null.
            for (int i = 0, max = Stars.Length; i < max; i += 1)
            {
                if (i < item.StarLevel)
                {
                    Stars[i].SetActive(true);
                }
                else
                {
                    Stars[i].SetActive(false);
                }
            }
        }

        #endregion
        #region 等级
        if (this.Level != null)
        {
            Level.text = item.GetItemLevel().ToString();
        }
        #endregion
        #region 品阶
        if (this.Grade != null)
        {
            Grade.text = item.ItemXmlData.GetGradeNameString();
        }
        #endregion
        #region 装备名
        if (this.EquipName != null)
        {
            EquipName.text = item.ItemXmlData.GetNameString();
        }
        #endregion
        #region 战力
        if (Power != null)
        {
            Power.text = item.GetCombat().ToString();
        }

        #endregion
        #region 是否已装

        if (IsInEquipLibObj != null)
        {
            // During the carnival the marker follows only the mbackup01 slot. An empty slot hides
            // the marker.
            if (BehaviourLocator<WeeklyActData, WeeklyActFBBhvr>.GetInstance().IsPlayingCarnival)
            {
                EquipItem backupequipnode = GameContext<InventoryData>.instance.GetEquipNode(EEquipPos.mbackup01);
                IsInEquipLibObj.SetActive(backupequipnode != null && backupequipnode.ItemBagIndex == item.ItemBagIndex);
            }
            else
            {
                // EquipPos 0 means no slot; otherwise the marker shows only when the item in that
                // slot has this item's ItemBagIndex.
                if (item.EquipPos != 0 && GameContext<InventoryData>.instance.GetEquipNode((EEquipPos)item.EquipPos) != null && GameContext<InventoryData>.instance.GetEquipNode((EEquipPos)item.EquipPos).ItemBagIndex == item.ItemBagIndex)
                {
                    IsInEquipLibObj.SetActive(true);
                }
                else
                {
                    IsInEquipLibObj.SetActive(false);
                }
            }
        }
        
        #endregion
        // Each icon index is compared with the EquipPos value, so the array must follow its order.
        // For example, mBadge02 gives ESub02 at index 3, while ENull, value 4, lights none of four
        // icons.
        if(this.EquipPosIcon != null)
        {
            EquipPos curPos = GetPosEnum(item);

            for(int i = 0; i < this.EquipPosIcon.Length; i++)
            {
                this.EquipPosIcon[i].SetActive(i == (int)curPos);
            }
        }

        if (BackIcon != null)
        {
            UISystem.UITools.FillSprite(BackIcon, item.GetItemColorBgByColor((int)item.ColorLevel));
        }
    }

    private enum EquipPos
    {
        EMain01,
        EMain02,
        ESub01,
        ESub02,
        ENull,
    }

    /// <summary>
    /// mMainTool and mMainArming slots map to EMain01 or EMain02, and mAssistant and mBadge slots
    /// map to ESub01 or ESub02, following their 01 or 02 suffix; any other slot gives ENull.
    /// </summary>
    private static EquipPos GetPosEnum(EquipItem item)
	{
		EquipPos curPos = EquipPos.ENull;
		switch ((EEquipPos)item.EquipPos)
		{
			case EEquipPos.mMainTool01:
			case EEquipPos.mMainArming01:
                curPos = EquipPos.EMain01;
				break;
			case EEquipPos.mMainTool02:
			case EEquipPos.mMainArming02:
                curPos = EquipPos.EMain02;
				break;
			case EEquipPos.mAssistant01:
			case EEquipPos.mBadge01:
                curPos = EquipPos.ESub01;
				break;
			case EEquipPos.mAssistant02:
			case EEquipPos.mBadge02:
                curPos = EquipPos.ESub02;
				break;
			default:
				//无装备位
                curPos = EquipPos.ENull;
				break;
		}
        return curPos;
	}

    /// <summary>
    /// Toggles the tips window for the last item shown.
    /// </summary>
    public void OnClickTipBtn()
    {
        if (ItemInfo == null)
            return;

        BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ToggleItemInfoTips(ItemInfo);
        
    }

}
