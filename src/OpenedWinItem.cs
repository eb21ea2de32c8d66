/*
 * Shows one obtained item in a result window: its icon, count, name and level text, plus a frame
 * sprite and name colour chosen by star level. SetEquip stores the item in ItemInfo and picks one
 * of three layouts by comparing the item's bsl with two table constants. Star levels 1 to 5 map to
 * their own frames and colours, and every other value falls to a shared default.
 */
using UnityEngine;

public class OpenedWinItem : MonoBehaviour,ObNPMemberBase
{
    public UILabel ItemNameLabel;
    public UISprite ItemIcon;
    public UILabel AddsLabel;
    public UILabel ItemLevel;
    public UISprite ColorSprite;
    public UIButtonMessage ClickIconMsg;
    public UISprite Grade;


    /// <summary>
    /// Last item passed to SetEquip; a null item leaves it unchanged.
    /// </summary>
    public Gameplay.EquipItem ItemInfo;

    /// <summary>
    /// ulid gives the star level for the first item type. The other types use the item's own starLev
    /// for both the frame and the name colour.
    /// </summary>
    public void SetEquip(Gameplay.EquipItem item, uint ulid)
    {
        // A null item returns early and leaves the previous display untouched.
        if (item == null)
        {
            return;
        }
        ItemInfo = item;
        AddsLabel.text = item.Count.ToString();
        ItemNameLabel.text = item.ItemBase.Name();

        UISystem.UITools.FillSprite(ItemIcon,item.ItemBase.btd);
        // Only this layout shows the Grade sprite; the other two hide it.
        if (item.ItemBase.bsl == Gameplay.ConstantTable.ayn(122480))
        {
            // A ulid star of 7 becomes 6 in ConvertToRealStar, which gives the default frame and
            // white in the two converters.
            UISystem.UITools.FillSprite(ColorSprite, ConvertStarLvToPic(ConvertToRealStar(ItemTypeUtil.GetStarByItemULid(ulid))));
            Grade.gameObject.SetActive(true);
            UISystem.UITools.FillSprite(Grade, item.ItemBase.GetGradeSprite());
            ItemNameLabel.color = ConvertColor(ConvertToRealStar(ItemTypeUtil.GetStarByItemULid(ulid)));
            ItemLevel.text = item.ItemBase.nns();
        }
        else if (item.ItemBase.bsl == Gameplay.ConstantTable.ayn(122488))
        {
            Grade.gameObject.SetActive(false);
            UISystem.UITools.FillSprite(ColorSprite, ConvertStarLvToPic(item.ItemBase.starLev));
            ItemNameLabel.color = ConvertColor(item.ItemBase.starLev);
            // This layout puts the item name into ItemLevel as well as the name label.
            ItemLevel.text = item.ItemBase.Name();
        }
        else
        {
            Grade.gameObject.SetActive(false);
            UISystem.UITools.FillSprite(ColorSprite, ConvertStarLvToPic(item.ItemBase.starLev));
            ItemNameLabel.color = ConvertColor(item.ItemBase.starLev);
            ItemLevel.text = item.ItemBase.nnu();
        }
    }

    /// <summary>
    /// 转换为实际显示的星级
    /// </summary>
    private uint ConvertToRealStar(uint a)
    {
        if (a <= 5)
        {
            return a;
        }
        else if (a > 5 && a < 9)
        {
            return 6;
        }
        else if (a >= 9 && a <= 14)
        {
            return 11;
        }
        else
        {
            return 16;
        }
    }

    /// <summary>
    /// 转换为Grade图片
    /// </summary>
    private string ConvertGradeToPic(uint a)
    {
        if (a == 1)
        {
            return Gameplay.StringTable.ays(0x8F7);
        }
        else if (a == 2)
        {
            return Gameplay.StringTable.ays(0x8F7);
        }

        if (a == 3 || a == 4)
        {
            return Gameplay.StringTable.ays(0x8FC);
        }

        return string.Empty;

    }

    /// <summary>
    /// Stars 1 to 5 each select their own frame name, while 0, 6 and above share the default.
    /// </summary>
    private string ConvertStarLvToPic(uint a)
    {
        switch (a)
        {
            case 1: return Gameplay.StringTable.ays(91048);
            case 2: return Gameplay.StringTable.ays(91085);
            case 3: return Gameplay.StringTable.ays(91122);
            case 4: return Gameplay.StringTable.ays(91159);
            case 5: return Gameplay.StringTable.ays(91196);
            default: return Gameplay.StringTable.ays(91233);
        }
    }

    /// <summary>
    /// Stars 1 to 5 run from white through blue, purple and yellow to orange; any other star is
    /// white, like star 1.
    /// </summary>
    private Color ConvertColor(uint a)
    {
        switch (a)
        {
            case 1: return new Color32(255, 255, 255, 255);
            case 2: return new Color32(74, 160, 255, 255);
            case 3: return new Color32(186, 92, 255, 255);
            case 4: return new Color32(255, 221, 0, 255);
            case 5: return new Color32(255, 122, 0, 255);
            default: return new Color32(255, 255, 255, 255);
        }
    }
}
