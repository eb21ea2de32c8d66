using System.Collections.Generic;
using CSVData;
using UnityEngine;
using UISystem;

/// <summary>
/// 商店横条数据。
/// </summary>
public class DayShopWinData
{
    /// <summary>
    /// One shop row: the item type and its price in a given coin type.
    /// </summary>
    public uint ItemTypeId;
    public ECoinFamily CoinType;
    public int CoinCount;
}

namespace Gameplay
{
    public sealed class DayShopPanel : BehaviourLocator<DayShopPanel, UISystem.DayShopBhvr>
    {

        /// <summary>
        /// Selects which shop list the panel shows.
        /// </summary>
        public enum WinType
        {
            WeaponShop,
            DailyRefresh
        }

		/// <summary>
		/// 商店打开方式。
		/// </summary>
        public enum ShowType
        {
            NoEndShop,
            PVPShop
        }

        /// <summary>
        /// Defaults to the weapon shop opened in NoEndShop mode.
        /// </summary>
        WinType winType = WinType.WeaponShop;
        ShowType showType = ShowType.NoEndShop;

        /// <summary>
        /// The rows of the weapon shop as last shown, in list order.
        /// </summary>
        private List<DayShopInfo> weaponRows = new List<DayShopInfo>();

        /// <summary>Reply handlers for the day shop's requests; the window is made once.</summary>
        public override void Init()
        {
            base.Init();
            NetworkDispatcher.GetInstance().Register<PlayerScorePacket>(OnBuyAnswer);
            NetworkDispatcher.GetInstance().Register<PlayerUsePacket>(OnRefreshAnswer);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(DayShopBhvr.GroupKey.OnTabClick, OnTabClick);
            GetBhvr().RegisterMessage(DayShopBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessageOneMessage(DayShopBhvr.GroupKey.OnClickItem, OnClickItem);
            GetBhvr().RegisterMessageOneMessage(DayShopBhvr.GroupKey.OnBuyItem, OnBuyItem);
            GetBhvr().RegisterMessageOneMessage(DayShopBhvr.GroupKey.OnBuyDailyItem, OnBuyDailyItem);
            GetBhvr().RegisterMessage(DayShopBhvr.GroupKey.OnRefreashGoods, OnRefreashGoods);
            GetBhvr().RegisterMessage(DayShopBhvr.GroupKey.OnShowConvertWin, OnShowConvertWin);
            GetBhvr().RegisterMessageOneMessage(DayShopBhvr.GroupKey.ShowTip, ShowTip);
        }

        /// <summary>Opens the shop of the endless mode or of the arena on its weapon list.</summary>
        public void ShowShop(ShowType type)
        {
            showType = type;
            winType = WinType.WeaponShop;
            OpenWindow();
            Refresh();
        }

        /// <summary>The coin the shop sells for: tickets in the endless mode's shop, hunter cards in the arena's.</summary>
        private EDayShopType GetShopType()
        {
            return showType == ShowType.PVPShop ? EDayShopType.E_DayShopType_PCard : EDayShopType.E_DayShopType_Ticket;
        }

        private ECoinFamily GetShopCoin()
        {
            return showType == ShowType.PVPShop ? ECoinFamily.PcardCoin : ECoinFamily.ActiveMoney;
        }

        /// <summary>
        /// Shows the shop's coins and refresh price, its tab, and today's rows of the shop table
        /// that sell for the shop's coin, each marked bought once its day limit is reached.
        /// </summary>
        private void Refresh()
        {
            DayShopBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            foreach (GameObject go in bhvr.NoEndShopObj)
            {
                UITools.SetActive(go, showType == ShowType.NoEndShop);
            }
            foreach (GameObject go in bhvr.PKShopObj)
            {
                UITools.SetActive(go, showType == ShowType.PVPShop);
            }
            UITools.FillLabel(bhvr.ChallengeTicket, hub.PlayerData.AttributeValues[(int)GetShopCoin()]);
            UITools.FillLabel(bhvr.ChallengeTicket2, hub.PlayerData.AttributeValues[(int)GetShopCoin()]);
            UITools.FillLabel(bhvr.ResetPrice, ChatRequester.DayShopRefreshPrice);
            UITools.FillLabel(bhvr.RefreshCount, ChatRequester.DayShopRefreshCount);
            UITools.SetActive(bhvr.ResetPanel, winType == WinType.DailyRefresh);

            weaponRows.Clear();
            List<IEndlessDataProvider> list = new List<IEndlessDataProvider>();
            int week = (int)DateTimeUtil.GetServerLocalTimeNow().DayOfWeek;
            foreach (ItemBizTemplate.ItemBizData row in ItemBizTemplate.Instance.GetDailyShopItems(week, EItemBizType.E_ItemBiz_PVPShop))
            {
                if (row.CostType != GetShopCoin())
                {
                    continue;
                }
                DayShopInfo info = new DayShopInfo();
                info.Group = (int)row.BizIndex;
                info.ItemULid = new uint[] { row.ItemULid };
                info.Count = new int[] { row.ItemCount };
                info.CostType = new ECoinFamily[] { row.CostType };
                info.CostCount = new int[] { (int)row.Cost };
                weaponRows.Add(info);
                DayShopData.DayShopItem item = new DayShopData.DayShopItem();
                item.Info = info;
                item.Item1BuyState = hub.IsReachMaxBuyNum((int)row.BizIndex) ? 1 : 0;
                list.Add(item);
            }
            bhvr.WeaponBizShopList.SetData(list);
        }

        /// <summary>Switches between the weapon list and the daily refresh tab.</summary>
        private void OnTabClick(int tab)
        {
            winType = (WinType)tab;
            Refresh();
        }

        /// <summary>Shows the information of a row's item.</summary>
        private void OnClickItem(int index)
        {
            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(EquipItem.GetEquipItemDataByULID(weaponRows[index].ItemULid[0]));
        }

        /// <summary>Shows the shop tip of a row: its item and price.</summary>
        private void ShowTip(int index)
        {
            DayShopWinData data = new DayShopWinData();
            data.ItemTypeId = ItemTypeUtil.ItemULidToTypeId(weaponRows[index].ItemULid[0]);
            data.CoinType = weaponRows[index].CostType[0];
            data.CoinCount = weaponRows[index].CostCount[0];
            BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>.GetInstance().ShowDayShop(GetShopType(), data);
        }

        /// <summary>
        /// Buys a row of the weapon list after the player confirms; a row bought up to its day
        /// limit, or a coin the player lacks, stops here.
        /// </summary>
        private void OnBuyItem(int index)
        {
            DayShopInfo info = weaponRows[index];
            if (GameContext.GetInstance().IsReachMaxBuyNum(info.Group))
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_DayBuyNotTimes));
                return;
            }
            if ((GetShopCoin() == ECoinFamily.ActiveMoney && GameContext.GetInstance().IsFeatsShort(info.CostCount[0]))
                || (GetShopCoin() == ECoinFamily.PcardCoin && GameContext.GetInstance().GetBizShopManage().IsPcardShort(info.CostCount[0])))
            {
                return;
            }
            ChatRequester._DayShopBuyItem sendData = new ChatRequester._DayShopBuyItem();
            sendData.ShopType = GetShopType();
            sendData.Group = info.Group;
            sendData.ItemULId = (int)info.ItemULid[0];
            sendData.ItemCount = info.Count[0];
            sendData.CurrencyType = info.CostType[0];
            sendData.TotalPrice = info.CostCount[0];
            string name = EquipItem.GetEquipItemDataByULID(info.ItemULid[0]).mCfg.Name();
            MessageBox.Show(new MessageBox.Event(string.Format(StaticText.LoadString(StaticText.TextType.ST_DayShopItemSureBuy), name, info.CostCount[0]),
                param => ChatRequester.RequestPlayerBizBuyDaily((ChatRequester._DayShopBuyItem)param), null, sendData, null, string.Empty, string.Empty));
        }

        /// <summary>
        /// Buys one of the daily items (the challenge-ticket rows of the shop table) with its cost,
        /// as the shop's item buttons do.
        /// </summary>
        private void OnBuyDailyItem(int index)
        {
            ItemBizTemplate.ItemBizData row = ItemBizTemplate.Instance.GetShopItems(EItemBizType.E_ItemBiz_ChallengeTicket)[index];
            BaseData.ShopBuyParam param = new BaseData.ShopBuyParam(row.BizIndex, 1, row.CostType, row.Cost);
            if (row.MaxBuyNumPerDay != 0 && GameContext.GetInstance().IsReachMaxBuyNum((int)row.BizIndex))
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_DayBuyNotTimes));
                return;
            }
            GameContext.GetInstance().BuyType = EBuyType.EBT_Single;
            GameContext.GetInstance().RequestBuyGoods(param, true);
        }

        /// <summary>Asks to refresh the shop's goods for its price in money, after the player confirms.</summary>
        private void OnRefreashGoods()
        {
            StaticText.TextType sure = showType == ShowType.PVPShop ? StaticText.TextType.ST_SureRefreshPcardShop : StaticText.TextType.ST_SureRefreshTicketShop;
            MessageBox.Show(new MessageBox.Event(string.Format(StaticText.LoadString(sure), ChatRequester.DayShopRefreshPrice), RequestRefresh, null, GetShopType(), null, string.Empty, string.Empty));
        }

        private void RequestRefresh(object shopType)
        {
            if (GameContext.GetInstance().IsMonyShort(ChatRequester.DayShopRefreshPrice))
            {
                return;
            }
            ChatRequester.RequestDayShopRefresh((EDayShopType)shopType);
        }

        /// <summary>Opens the money-to-coin exchange.</summary>
        private void OnShowConvertWin()
        {
            BehaviourLocator<MoneyChangeCoin, MoneyChangeCoinBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>The server answered a day-shop purchase; the shop shows the new state.</summary>
        private void OnBuyAnswer(PlayerScorePacket packet)
        {
            ChatRequester.OnPlayerBizBuyDaily(packet);
            if (isActive)
            {
                Refresh();
            }
        }

        /// <summary>The server answered a refresh; the shop shows the new state.</summary>
        private void OnRefreshAnswer(PlayerUsePacket packet)
        {
            ChatRequester.OnDayShopRefresh(packet);
            if (isActive)
            {
                Refresh();
            }
        }
    }
}
