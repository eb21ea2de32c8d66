/*
 * Two display components that implement ObNPMemberBase. StarComp shows a goal's completed state,
 * its description, a reward item with its count, and a failure marker. Stuff shows an item's icon,
 * background and quantity. Both look up item data by casting the id to uint and calling
 * ItemBaseCsv.
 */
using UnityEngine;
using Gameplay;
using UISystem;

public class StarComp : MonoBehaviour,ObNPMemberBase
{
    public GameObject OverObj;
    public GameObject NotOverObj;
    public GameObject GetStarObj;
    public UILabel DesText;
    public UILabel AwardName;
    public UILabel AwardCnt;
    public UISprite Icon;

    public GameObject FailObj;

    public void SetOver(bool param)
    {
        NotOverObj.SetActive(param == false);
        OverObj.SetActive(param);
    }
    public void SetText(string text)
    {
        DesText.text = text;
    }


    public void SetOver(bool param, bool owned)
    {
        NotOverObj.SetActive(param == false);
        OverObj.SetActive(param);
        // GetStarObj shows only when the goal is over and not yet owned. SetOver(true, false)
        // shows it, SetOver(true, true) hides it, and SetOver(false, either) hides it.
        GetStarObj.SetActive(param ? (owned ? false : true) : (false));
    }

    public void SetAward(int itemUniqueId, int cnt)
    {
        // Without an Icon, the name and count labels are left untouched as well.
        if (Icon == null)
            return;
        ItemBaseData pItem = CSVData.ItemBaseCsv.Instance.GetItemData((uint)itemUniqueId);
        if (pItem != null)
        {
            AwardName.text = pItem.GetName();
            AwardCnt.text = cnt.ToString();
            UITools.FillSprite(Icon, pItem.Icon2);
        }
        else
        {
            // An unknown id clears both labels and fills the icon with an empty sprite name.
            AwardName.text = string.Empty;
            AwardCnt.text = string.Empty;
            UITools.FillSprite(Icon, string.Empty);
        }
    }
    public void Failed(bool param)
    {
        FailObj.SetActive(param);
    }
}

public class Stuff : MonoBehaviour,ObNPMemberBase
{
    public UISprite Icon;
    public UISprite BackGround;
    public UILabel NumLabel;
    public void SetStuff(int StuffId, int num)
    {
        // The count is set before the lookup, so an unknown id still shows, for example, "x3"
        // while the icons keep their old sprites.
        NumLabel.text = "x" + num;
        ItemBaseData pItem = CSVData.ItemBaseCsv.Instance.GetItemData((uint)StuffId);
        if (pItem == null)
            return;
        UITools.FillSprite(Icon, pItem.Icon2);
        if (BackGround != null)
        {
            UITools.FillSprite(BackGround, pItem.GetBack());
        }
        
    }

    public void ActiveNum(bool param)
    {
        NumLabel.gameObject.SetActive(param);
    }
    public void SetMoney(uint num)
    {
        // Unlike SetStuff, the money amount has no "x" prefix.
        NumLabel.text = num.ToString();
    }
}
