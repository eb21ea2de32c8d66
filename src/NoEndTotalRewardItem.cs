/*
 * Shows one reward row for a completed round. TaskOverNode carries the round step and the list of
 * reward entries. NoEndTotalRewardItem turns the step into a round label and fills item slots, up
 * to the number of icons it has.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskOverNode : IEndlessDataProvider
{
    public List<SPlayerUlidNode> info;
    public int Step;

    #region IEndlessDataProvider Members

    public object GetData()
    {
        // Returns the node itself, so the provider is its own data.
        return this;
    }

    #endregion
}

public class NoEndTotalRewardItem : EndlessItem
{
    #region component
    public UILabel RoundNum;

    public GameObject GetItem;

    public List<UISprite> ItemIcon;
    public List<UISprite> BackColor;

    public List<UILabel> ItemCount;

    public List<ResultItem> Item;
    #endregion
    #region method
    public override void SetData(IEndlessDataProvider dataOffer)
    {
        TaskOverNode item = dataOffer as TaskOverNode;
        SetData(item);
    }

    public void SetData(TaskOverNode node)
    {
        RoundNum.text = string.Format(StaticText.LoadString(StaticText.TextType.passRoundNum), StaticText.LoadHowManyTimes(node.Step));

        // The item header is shown only when the list has entries.
        GetItem.SetActive((node.info.Count > 0));
        // Slots filled are the smaller of ItemIcon.Count and the list size, so 4 icons and 6
        // entries show 4. Item is indexed by the same i, so it needs at least that many entries.
        int MaxNum = ItemIcon.Count > node.info.Count ? node.info.Count : ItemIcon.Count;
        for (int i = 0, max = MaxNum; i < max; i++)
        {
            Gameplay.EquipItem item = Gameplay.EquipItem.GetEquipItemDataByULID(node.info[i].mUlid);
            // A ulid with no matching item leaves that slot's old content, as do slots past
            // MaxNum.
            if (item != null)
            {
                Item[i].SetEquip(item, node.info[i].mCount);

            }
        }
    }
    #endregion
}
