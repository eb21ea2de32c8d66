/*
 * Tests that drive the shop, exchange, recharge and day-shop windows with scripted clicks, then
 * check the character hub's currencies, item counts and purchase counts after the server answers.
 * The first test buys gift bag 3 until the diamonds run short, gets a VIP refusal from the
 * gift-bag tab, and opens a box with gift bag 7. The second buys a weapon for coins and covers a
 * coin shortfall with diamonds. The last two follow an unpaid recharge and the day and arena
 * shops' ticket and refresh paths.
 */
using CSVData;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shop and economy windows opened from the hall as UIManager.SwitchHall opens it, on a new
    /// character of the server stand-in whose template's start holds 1000 diamonds, 1000 coins and three EXP
    /// cards (31011).
    /// </summary>
    public class ShopEconomyTests : ServerTest
    {
        /// <summary>
        /// The card's ulid is its template id times ten plus three, the form every ulid in these
        /// tests takes.
        /// </summary>
        const uint CardUlid = 31011 * 10 + 3;

        [Fact]
        public void ShopRowsTakeTheirPriceAndGiveTheirItemsUntilTheDiamondsRunShortAVipRowIsRefusedAndABoxDraws()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            // The start's 1000 diamonds must be present first, so the totals that follow count
            // down from a known value.
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Real) == 1000));
            BuyGiftBagPanel bag = BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>.GetInstance();
            for (uint bought = 1; bought <= 3; bought++)
            {
                bag.ShowGiftBag(ItemBizTemplate.Instance.GetItemBizDataByBizId(3));
                Input("click BuyGiftBagBhvr/OnBuyGiftBag");
                // Each purchase adds five cards to the starting three and one to bag 3's daily
                // count, so after the third purchase there are 3 + 5 × 3 = 18 cards and the count
                // is 3.
                Assert.True(Until(() => hub.GetEquips().GetItem(CardUlid).Count == 3 + 5 * bought && hub.GetBizShopManage().GetDayBuyNumByIndex(3) == bought));
            }
            // Three purchases took 900 of the 1000 diamonds, so each costs 300, and the 100 left
            // cannot pay for a fourth.
            Assert.Equal(100u, hub.GetCoin(ECoinFamily.E_CoinFamily_Real));
            bag.ShowGiftBag(ItemBizTemplate.Instance.GetItemBizDataByBizId(3));
            Input("click BuyGiftBagBhvr/OnBuyGiftBag");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_ShopBuy_LessMoney)));

            // The gift-bag check type, cast to int, is appended to the toggle command as its
            // parameter, so the click lands on that tab.
            Input("click GameHallBhvr/ClickShopBtn", "click ShopBhvr/ChoosePanleToggle" + (int)ShopPanel.CheckType.ECheckLibao);
            EndlessList bags = BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().GetBhvr().gitfBagList;
            // The gift-bag tab lists one row, and its clone index 0 is the row that the next click
            // opens.
            Assert.True(Until(() => bags.GetComponentsInChildren<GiftBagShopItem>().Length == 1));
            Input("click EndlessPairItem(Clone)0/GiftBagShopItem", "click BuyGiftBagBhvr/OnBuyGiftBag");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_ShopBuy_LimitVip)));

            bag.ShowGiftBag(ItemBizTemplate.Instance.GetItemBizDataByBizId(7));
            Input("click BuyGiftBagBhvr/OnBuyGiftBag");
            // Gift bag 7 opens the box-rewards panel and takes the last 100 diamonds, leaving
            // zero.
            Assert.True(Until(() => BehaviourLocator<ShowBoxRewardsPanel, ShowBoxRewardsBhvr>.GetInstance().isActive));
            Assert.Equal(0u, hub.GetCoin(ECoinFamily.E_CoinFamily_Real));
        }

        [Fact]
        public void TheShopTabsWeaponRowShowsItsPriceAndPowerAndSellsForCoinsACoinShortfallOffersTheExchangeOfDiamonds()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == 1000));
            Input("click GameHallBhvr/ClickShopBtn");
            ShopBhvr shop = BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().GetBhvr();
            Assert.True(Until(() => shop.WeapNormalList.GetComponentsInChildren<ShopItem>().Length == 1));
            ShopItem row = shop.WeapNormalList.GetComponentsInChildren<ShopItem>()[0];
            // The weapon row shows its price of 600 coins and the full power that the equip table
            // computes for the row's item.
            Assert.Equal("600", row.PriceText1.text);
            Assert.Equal(ItemEquipCsv.Instance.GetFullPower(row.Info).ToString(), row.GunFullPower.text);
            Input("click ShopItem(Clone)0/OnClickDetails");
            NpcShopTipsBhvr tips = BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>.GetInstance().GetBhvr();
            // The detail tip must show the same name and price as the row it was opened from.
            Assert.Equal(row.ItemName.text + " 600", tips.ItemName.text + " " + tips.Price.text);
            Input("click NpcShopTipsBhvr/OnBuy");
            // Buying from the tip spends 600 of the 1000 coins and puts weapon 12031 into the
            // store.
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == 400 && hub.GetEquips().GetItem(12031 * 10 + 3) != null));

            // A second purchase needs 600 coins with only 400 left, and confirming the box's first
            // button opens the diamond exchange.
            Input("click ShopItem(Clone)0/OnClickBuyBtn", "click MessageBoxBhvr/OnBtnClick 0");
            MoneyChangeCoin exchange = BehaviourLocator<MoneyChangeCoin, MoneyChangeCoinBhvr>.GetInstance();
            Assert.True(Until(() => exchange.isActive));
            // The exchange shows the shortfall, 600 − 400 = 200.
            Assert.Equal("200", exchange.GetBhvr().MoneyText[1].text);
            Input("click MoneyChangeCoinBhvr/OnChangeBtn");
            // The exchange trades 200 diamonds for 200 coins, so coins go from 400 to 600 and
            // diamonds from 1000 to 800.
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == 600 && hub.GetCoin(ECoinFamily.E_CoinFamily_Real) == 800));
        }

        /// <summary>
        /// The first charge's receive leads to the recharge, whose purchase goes to the store; the
        /// store stand-in never pays, so the purchase's unpaid path tells the player.
        /// </summary>
        [Fact]
        public void TheFirstChargeLeadsToTheRechargeWhosePurchaseEndsUnpaid()
        {
            OpenHall("ann", "Ann");
            BehaviourLocator<FirstChargeWindow, FirstChargeNewBhvr>.GetInstance().OpenWindow();
            Input("click FirstChargeNewBhvr/ClickReceive", "click DefrayBhvr/BuyBtn0");
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            Assert.True(Until(() => box.isActive && box.GetBhvr().MessageText.text == StaticText.LoadString(StaticText.TextType.PurchaseAction_Unavailable)));
            // The unpaid purchase leaves all 1000 diamonds in place.
            Assert.Equal(1000u, GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Real));
        }

        /// <summary>
        /// Tickets come from the day shop's daily item (the shop table's challenge-ticket row, for
        /// diamonds); today's row, whose tip shows its price, takes them by its own buy button. The
        /// arena's shop lists its own row, for hunter cards, which nothing gives.
        /// </summary>
        [Fact]
        public void TheDayShopsRowWantsTheTicketsItsDailyItemSellsItsRefreshCountsTheDaysRefreshesAndTheArenaShopsRowWantsHunterCards()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            DayShopPanel dayShop = BehaviourLocator<DayShopPanel, DayShopBhvr>.GetInstance();
            dayShop.ShowShop(DayShopPanel.ShowType.NoEndShop);
            Assert.True(Until(() => dayShop.GetBhvr().WeaponBizShopList.GetComponentsInChildren<DailyBizShopItem>().Length == 1));
            Input("click DayShopBhvr/OnBuyItem 0");
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            // The day shop's only row cannot be paid without tickets, so a shortage confirm box
            // opens instead of a purchase.
            Assert.True(Until(() => box.isActive && box.GetBhvr().MessageText.text == StaticText.LoadString(StaticText.TextType.LackFeatsComfirm)));
            Input("click DayShopBhvr/ShowTip 0");
            // The tip's price of 100 matches the 100 tickets that the daily item gives.
            Assert.Equal("100", BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>.GetInstance().GetBhvr().Price.text);
            Input("click NpcShopTipsBhvr/OnHide", "click DayShopBhvr/OnBuyDailyItem 0");
            // The daily item trades 100 diamonds for 100 tickets.
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Ticket) == 100 && hub.GetCoin(ECoinFamily.E_CoinFamily_Real) == 900));
            Input("click DailyBizShopItem(Clone)0/OnClickBuyBtn", "click MessageBoxBhvr/OnBtnClick 0");
            // Confirming the row's purchase spends all 100 tickets.
            Assert.True(Until(() => hub.GetCoin(ECoinFamily.E_CoinFamily_Ticket) == 0));
            for (int refreshes = 1; refreshes <= 2; refreshes++)
            {
                Input("click DayShopBhvr/OnRefreashGoods", "click MessageBoxBhvr/OnBtnClick 0");
                // Each confirmed refresh adds one to the client's day-shop refresh count, which
                // reads 1 and then 2.
                Assert.True(Until(() => ChatRequester.DayShopRefreshCount == refreshes));
            }

            dayShop.ShowShop(DayShopPanel.ShowType.PVPShop);
            Input("click DayShopBhvr/OnBuyItem 0");
            // The arena shop's row falls short on its own currency and opens a different shortage
            // message.
            Assert.True(Until(() => box.isActive && box.GetBhvr().MessageText.text == StaticText.LoadString(StaticText.TextType.LackPcardComfirm)));
        }
    }
}
