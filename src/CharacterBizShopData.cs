/*
 * Keeps the great-value shop entries the server sends, building one BizShopActData per node in
 * HandleData and replacing the whole previous set each time. The index lookups scan that list
 * linearly and return the first entry whose BizIndex matches. The GetGreateValueData overloads
 * return the server entries whenever there are any, and otherwise fall back to the static
 * ItemBizTemplate items of the great-value type, optionally filtered by item order.
 */
using System.Collections.Generic;
using CSVData;

public class CharacterBizShopData
{
    /// <summary>
    /// Filled only by HandleData, which adds BizShopActData objects exclusively, so the cast in
    /// GetActBizItemByIndex succeeds for any match.
    /// </summary>
    private List<ItemBizTemplate.ItemBizData> mBizData = new List<ItemBizTemplate.ItemBizData>();

    public class BizShopActData : ItemBizTemplate.ItemBizData, IEndlessDataProvider
    {
        public SPlayerInfoItemBuyActiveNode actData;

        public BizShopActData(SPlayerInfoItemBuyActiveNode node)
        {
            this.actData = node;
            this.BizIndex = node.mIndex;

            // With an empty item list the constructor logs and returns with only actData and
            // BizIndex set; HandleData still adds that entry, so its item, cost and limit fields
            // are left unassigned by this constructor.
            if (node.mItemList.Length <= 0)
            {
                UnityEngine.Debug.LogError("Error:BizShopActData item length == 0");
                return;
            }

            // The first item alone fixes the displayed type, star, level and count.
            this.ItemULid = node.mItemList[0].mUlid;

            this.ItemTypeId = ItemTypeUtil.ItemULidToTypeId(this.ItemULid);
            this.ItemStar = ItemTypeUtil.GetStarByItemULid(this.ItemULid);
            this.ItemLevel = ItemTypeUtil.GetLevelByItemULid(this.ItemULid);
            this.ItemCount = node.mItemList[0].mCount;
            this.Cost = node.mCost;
            this.CostType = (ECoinFamily)node.CostType;
            this.ItemBizType = EItemBizType.EItemBizType_GreatValue;
            this.MaxBuyNumPerDay = node.mLimitDay;
            this.VipLimit = node.mVipLimit;
            this.ItemData = CSVData.ItemBaseCsv.Instance.GetItemData(this.ItemTypeId);
            // The loop starts at 0, so the extra lists also begin with the same first item shown
            // above.
            for (int i = 0; i < node.mItemListCount; i++)
            {
                this.ExtraItemUid.Add(node.mItemList[i].mUlid);
                this.ExtraItemCount.Add(node.mItemList[i].mCount);
            }
        }
    }

    public CharacterBizShopData()
    {
    }

    public bool IsActBizItem(uint index)
    {
        for (int i = 0; i < this.mBizData.Count; i++)
        {
            if (this.mBizData[i].BizIndex == index)
            {
                return true;
            }
        }
        return false;
    }

    public BizShopActData GetActBizItemByIndex(uint index)
    {
        for (int i = 0; i < this.mBizData.Count; i++)
        {
            if (this.mBizData[i].BizIndex == index)
            {
                return this.mBizData[i] as BizShopActData;
            }
        }
        return null;
    }

    public void HandleData(SPlayerInfoItemBuyActive activities)
    {
        // Clearing first makes each call replace the set. A push with mCount 0 leaves it empty,
        // and GetGreateValueData then falls back to the template items.
        this.mBizData.Clear();
        for (int i = 0; i < activities.mCount; i++)
        {
            BizShopActData d = new BizShopActData(activities.mList[i]);

            this.mBizData.Add(d);
        }
    }

    public List<ItemBizTemplate.ItemBizData> GetGreateValueData()
    {
        if (this.mBizData.Count > 0)
        {
            // This is the live mBizData list rather than a copy, so a caller that changes it
            // changes the cached entries.
            return this.mBizData;
        }
        return ItemBizTemplate.Instance.GetShopItems(EItemBizType.EItemBizType_GreatValue);
    }

    public List<ItemBizTemplate.ItemBizData> GetGreateValueData(EEquipOrder[] _order)
    {
        if (this.mBizData.Count > 0)
        {
            // Server entries are filtered by the three-argument overload below, while the template
            // path is filtered inside ItemBizTemplate.
            return this.GetGreateValueData(this.mBizData, _order);
        }
        return ItemBizTemplate.Instance.GetShopItems(_order, EItemBizType.EItemBizType_GreatValue);
    }

    /// <summary>
    /// Keeps entries whose item order matches any of the given orders and whose bsl is 1; each entry
    /// is added at most once because of the break.
    /// </summary>
    public List<ItemBizTemplate.ItemBizData> GetGreateValueData(List<ItemBizTemplate.ItemBizData> source, EEquipOrder[] _order)
    {
        List<ItemBizTemplate.ItemBizData> list = new List<ItemBizTemplate.ItemBizData>();
        for (int i = 0; i < source.Count; i++)
        {
            for (int j = 0; j < _order.Length; j++)
            {
                if (source[i].ItemData.order == (uint)_order[j])
                {
                    if (source[i].ItemData.bsl == 1)
                    {
                        list.Add(source[i]);
                        break;
                    }
                }
            }
        }
        return list;
    }
}
