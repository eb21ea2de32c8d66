/*
 * Keeps the player's buy counts for each shop item id, as the server reports them, and checks
 * purchases against limits and wallet balances. SetDayBuyInfo fills the map after Init has cleared
 * it, then refreshes an open shop panel. The getters and IsReachMaxBuyNum read the map, taking
 * daily caps from activity data first and from the item table second. The Is...Short checks
 * compare one kind of cash in PlayerData.AttributeValues with a price. When the player is short,
 * each starts a follow-up: a money purchase, a gold confirm box or a notice.
 */
using GameBase;
using System.Collections.Generic;
using UnityEngine;
using Network;
using Gameplay;

public class BizShopManage : ObNPMemberBase
{
    #region Member

    #endregion

    #region function
    /// <summary>
    /// Keyed by mBizId. Each value is a new node built from the server's fields in SetDayBuyInfo.
    /// </summary>
    private Dictionary<uint, SPlayerInfoBizStateNode> mBizDreamBuyState = new Dictionary<uint, SPlayerInfoBizStateNode>();

    public void Init()
    {
        mBizDreamBuyState.Clear();
    }

    /// <summary>
    /// Works as an upsert: an id already present is removed and added again, and ids missing from
    /// info keep their old counts. Only the first info.mCount entries of mList are read. After the
    /// loop the shop panel redraws its day-shop state, but only while it is active.
    /// </summary>
    public void SetDayBuyInfo(SPlayerInfoBizState info, bool update)
    {
        for (int i = 0; i < info.mCount; i++)
        {
            if (mBizDreamBuyState.ContainsKey(info.mList[i].mBizId))
                mBizDreamBuyState.Remove(info.mList[i].mBizId);

            SPlayerInfoBizStateNode tempInfo = new SPlayerInfoBizStateNode();
            tempInfo.mBizId = info.mList[i].mBizId;
            tempInfo.mBuyAll = info.mList[i].mBuyAll;
            tempInfo.mBuyNumToday = info.mList[i].mBuyNumToday;
            tempInfo.mBuyLast = info.mList[i].mBuyLast;

            mBizDreamBuyState.Add(tempInfo.mBizId,tempInfo);
        }

        if (BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().isActive)
            BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().UpdateDayShopState();
    }

    /// <summary>
    /// index is looked up as the mBizId key. An id never reported reads as 0 bought.
    /// </summary>
    public uint GetDayBuyNumByIndex(uint index)
    {
        if (mBizDreamBuyState.ContainsKey(index))
        {
            return mBizDreamBuyState[index].mBuyNumToday;
        }

        return 0;
    }

    public uint GetAllBuyNumByIndex(uint index)
    {
        if (mBizDreamBuyState.ContainsKey(index))
        {
            return mBizDreamBuyState[index].mBuyAll;
        }
        return 0;
    }

    /// <summary>
    /// Walks every entry for the one whose mBizId equals index. Activity data wins when GameContext
    /// has it; otherwise the item table's MaxBuyNumPerDay is used. If neither has the id, the loop
    /// goes on and the result is false. Example: 3 bought today against a cap of 3 gives true.
    /// </summary>
    public bool IsReachMaxBuyNum(int index)
    {
        foreach (SPlayerInfoBizStateNode node in mBizDreamBuyState.Values)
        {
            if (node.mBizId == index)
            {
                CharacterBizShopData.BizShopActData data = GameContext.GetInstance().GetActBizItemByIndex((uint)index);
                if ( data != null)
                {
                    return node.mBuyNumToday >= data.MaxBuyNumPerDay;
                }

                CSVData.ItemBizTemplate.ItemBizData normalData =
                CSVData.ItemBizTemplate.Instance.GetItemBizDataByBizId((uint)index);

                if (normalData != null)
                {
                    return node.mBuyNumToday >= normalData.MaxBuyNumPerDay;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True means short, and in that case a money purchase for the gap starts before returning.
    /// Example: a price of 100 with 30 cash starts a buy of 70. With no current character it
    /// returns false.
    /// </summary>
    public bool IsMonyShort(int money)
    {
        if (GameContext.GetInstance() != null)
        {
            if (GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.CashMoney] < money)
            {
                GameContext.GetInstance().PlayerData.DoBuyMoney(null, PurchaseController.BuyMoneyType.BuyMoney,
                    (uint) (money - GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.CashMoney]));
                return true; 
            }
        }

        return false;
    }

    /// <summary>
    /// Formats the gap into the lack-of-gold text and hands CoinShortMessage and the gap to the
    /// message box. It returns true at once, without waiting for the box.
    /// </summary>
    public bool IsCoinShort(int coin)
    {
        if (GameContext.GetInstance() != null)
        {
            if (GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.GameMoney] < coin)
            {
                uint lackCoin =
                    (uint) (coin - GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.GameMoney]);
                string tip = string.Format(StaticText.LoadString(StaticText.TextType.LackGoldComfirm), lackCoin);

                MessageBox.Show(new MessageBox.Event(tip,
                                                                                CoinShortMessage,
                                                                                null, lackCoin, null,
                                                                                string.Empty,
                                                                                string.Empty));
                
                return true; 
            }
        }

        return false;
    }
    
    /// <summary>
    /// The feats and Pcard checks only post a notice; nothing is bought.
    /// </summary>
    public bool IsFeatsShort(int feats)
    {
        if (GameContext.GetInstance() != null)
        {
            if (GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.ActiveMoney] < feats)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.LackFeatsComfirm));

                return true; 
            }
        }

        return false;
    }

    public bool IsPcardShort(int feats)
    {
        if (GameContext.GetInstance() != null)
        {
            if (GameContext.GetInstance().PlayerData.AttributeValues[(int) ECoinFamily.PcardCoin] < feats)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.LackPcardComfirm));

                return true; 
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the gap passed to the box in IsCoinShort and forwards it to the coin exchange window's
    /// PayCoin.
    /// </summary>
    public void CoinShortMessage(object param)
    {
        BehaviourLocator<MoneyChangeCoin, UISystem.MoneyChangeCoinBhvr>.GetInstance().PayCoin(param);
    }

    #endregion
}
