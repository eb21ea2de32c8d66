/*
 * Drives the shop window's tabs. OpenTab records the tab and sub-tab, opens the window and starts
 * coroutines that each wait for the end of the frame before they touch the Bhvr. That wait lets
 * the tab's toggle be clicked and its goods be filled once the window's objects exist. The enhance
 * tab fills the weapon and armour lists from the great-value data and then repositions the grids,
 * while the gift-bag tab fills an endless list. Server answers to purchases arrive in OnBuyAnswer
 * and are passed on to the gift-bag buying panel.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using CSVData;
    using UnityEngine;

    public sealed class ShopPanel : BehaviourLocator<ShopPanel, ShopBhvr>
    {
        /// <summary>
        /// The OnTabClick handler compares the clicked index with this value, and UpdateItems uses
        /// it to index ChoosePanleToggle, so the enum order must match the order of the toggle
        /// array.
        /// </summary>
        public CheckType CurrentCheckType;
        /// <summary>
        /// Holds the param of the last OpenTab. It picks the gift-bag toggle, decides which scroll
        /// view FlashMainItemShow resets (0 for weapons, 1 for MercScrollView), and is the value
        /// UpdateDayShopState passes on.
        /// </summary>
        private int checkTypeInstance;
        private CheckGiftBag checkGiftBag;
        private float upDateTime;
        private int pay6Index;
        private bool pay6Init;
        private int pay6randomIndex;
        /// <summary>
        /// Set on the first fill of sub-tab 0 and not cleared in this class. As a result the weapon
        /// list is built only once, and later openings of that sub-tab only reposition it.
        /// </summary>
        public bool IsGreatValueLoaded;
        public int CurrentGiftBagType;
        public int SelectedIndex;

        public bool IsTreasureOpen;
        public bool IsGiftBagOpen;
        public bool IsDailyShopOpen;
        public bool IsEquipFiltered;
        public bool IsAutoRefresh;
        
        private uint mEndlessHandler;

        public ShopPanel()
        {
            // Random.Range with int bounds excludes its maximum. pay6Index falls in 0..6 and
            // pay6randomIndex in 0..2. pay6Init is true when the 0..4 roll lands on 3 or 4, which
            // is two chances in five.
            pay6Index = UnityEngine.Random.Range(0, 7);
            pay6Init = (UnityEngine.Random.Range(0, 5) >= 3);
            pay6randomIndex = UnityEngine.Random.Range(0, 3);
        }

        /// <summary>
        /// Waits for the end of the frame so the window opened by OpenTab has its toggles, then
        /// simulates a click on a toggle. That toggle is picked by CurrentCheckType, not by param.
        /// </summary>
        private IEnumerator UpdateItems(int param)
        {
            yield return new WaitForEndOfFrame();

            UISystem.UITools.SendMessage(GetBhvr().ChoosePanleToggle[(int)CurrentCheckType].gameObject, Message.BTN_CLICK, SendMessageOptions.DontRequireReceiver);
        }
        /// <summary>
        /// Clicks the gift-bag toggle indexed by checkTypeInstance, which OpenTab set to the same
        /// param.
        /// </summary>
        private IEnumerator UpdateGiftBagItems(int param)
        {
            yield return new WaitForEndOfFrame();
            
            UISystem.UITools.SendMessage(GetBhvr().toggleGiftBag[checkTypeInstance].gameObject, Message.BTN_CLICK, SendMessageOptions.DontRequireReceiver);
        }
        private IEnumerator UpdateDailyShopItems(int _param)
        {
            yield return new WaitForEndOfFrame();
            
            GetBhvr().WeapScrollView.ResetPosition();
            GetBhvr().MercScrollView.ResetPosition();

            // The param is cast straight to the gift-bag kind, so the sub-tab numbers of the
            // gift-bag tab must match the EItemGiftBagTpye values.
            List<ItemBizTemplate.ItemBizData> items = CSVData.ItemBizTemplate.Instance.GetGiftBagItems((EItemGiftBagTpye)_param);

            List<ItemBizTemplate.ItemBizData> showitems = new List<ItemBizTemplate.ItemBizData>();

            // 每次显示两个礼包整理成一行  
            int lines = 0;
            // lines is the item count divided by two, rounded up: 4 items give 2 lines and 5 items
            // give 3.
            if (items.Count % 2 == 0)
            {
                lines = items.Count / 2;
            }
            else
            {
                lines = items.Count / 2 + 1;
            }

            for (int index = 0; index < lines; index++)
            {
                int ainex = 2 * index;
                showitems.Add(items[ainex]);
                if (ainex + 1 < items.Count)
                {
                    showitems.Add(items[ainex + 1]);
                }
            }

            // The flat list is converted into endless-list data providers and given to the
            // gift-bag list.
            List<IEndlessDataProvider> realdata = EndlessDataPair.TransEquipListToDataPairs<ItemBizTemplate.ItemBizData>(showitems);
            GetBhvr().gitfBagList.SetData(realdata);
        }

        /// <summary>
        /// Fills a sub-tab of the enhance tab. Sub-tab 0 builds the weapon list once from seven
        /// equipment orders. Sub-tab 1 clears and rebuilds the armour list on every call. Sub-tab 2
        /// only looks up ammo data. Any other value just reaches the refresh, which every path
        /// schedules at the end.
        /// </summary>
        private IEnumerator UpdateShowType(int _param)
        {
            yield return new WaitForEndOfFrame();

            CurrentGiftBagType = _param;
            List<ItemBizTemplate.ItemBizData> items = new List<ItemBizTemplate.ItemBizData>();

            if (_param == 0)
            {
                if (!IsGreatValueLoaded)
                {
                    IsGreatValueLoaded = true;

                    // The entries of this array are the equipment kinds, in this order, that
                    // GetGreateValueData gathers.
                    EEquipOrder[] equipOrder = new EEquipOrder[7];

                    equipOrder[0] = EEquipOrder.EEquip_Weapon;
                    equipOrder[1] = EEquipOrder.EEquip_Belt;
                    equipOrder[2] = EEquipOrder.EEquip_Boastplate;
                    equipOrder[3] = EEquipOrder.EEquip_Shoe;
                    equipOrder[4] = EEquipOrder.EEquip_Helmet;
                    equipOrder[5] = EEquipOrder.EEquip_Ware;
                    equipOrder[6] = EEquipOrder.EEquip_Chest;

                    items = GameContext.GetItemBizTemplate().GetGreateValueData(equipOrder);                   

                    foreach (var item in items)
                    {
                        ShopItemData itemdata = new ShopItemData();
                        itemdata.Index = (int)item.BizIndex;
                        // The row is added under the shop index before its data is filled. SetData
                        // runs only when AddItem returned an item.
                        ShopItem weapNormalPanelShopItem = (ShopItem)GetBhvr().WeapNormalList.AddItem(itemdata.Index);
                        itemdata.ItemULid = item.ItemULid;
                        itemdata.ItemTypeId = item.ItemTypeId;
                        itemdata.ItemLevel = (int)item.ItemLevel;
                        itemdata.Count = item.ItemCount;
                        itemdata.Cost = item.Cost;
                        itemdata.CostType = item.CostType;
                        // Money, Coin and Ticket are narrowed to int, and the ticket price is
                        // stored as Feats.
                        itemdata.Money = (int)item.Money;
                        itemdata.Coin = (int)item.Coin;
                        itemdata.Feats = (int)item.Ticket;
                        itemdata.MaxBuyNum = item.MaxBuyNumPerDay;
                        itemdata.ADIconName = item.ADIconName;
                        itemdata.ItemData = item.ItemData;
                        itemdata.Star = item.ItemStar;

                        if (weapNormalPanelShopItem != null)
                        {
                            weapNormalPanelShopItem.SetData(itemdata);
                        }
                    }
                }
            }
            else if (_param == 1)
            {
                // Cleared first so that reopening this sub-tab does not add its rows twice. The
                // weapon list avoids duplicate rows through IsGreatValueLoaded instead.
                GetBhvr().MercNormalList.RemoveAll();

                EEquipOrder[] equipOrder = new EEquipOrder[1];
                equipOrder[0] = EEquipOrder.EEquip_Armor;

                items = GameContext.GetItemBizTemplate().GetGreateValueData(equipOrder);

                foreach (var item in items)
                {
                    ShopItemData itemdata = new ShopItemData();
                    itemdata.Index = (int)item.BizIndex;
                    ShopItem mercNormalPanelShopItem = (ShopItem)GetBhvr().MercNormalList.AddItem(itemdata.Index);
                    itemdata.ItemULid = item.ItemULid;
                    itemdata.ItemTypeId = item.ItemTypeId;
                    itemdata.ItemLevel = (int)item.ItemLevel;
                    itemdata.Count = item.ItemCount;
                    itemdata.Cost = item.Cost;
                    itemdata.CostType = item.CostType;
                    itemdata.Money = (int)item.Money;
                    itemdata.Coin = (int)item.Coin;
                    itemdata.Feats = (int)item.Ticket;
                    itemdata.MaxBuyNum = item.MaxBuyNumPerDay;
                    itemdata.ADIconName = item.ADIconName;
                    itemdata.ItemData = item.ItemData;
                    itemdata.Star = item.ItemStar;

                    if (mercNormalPanelShopItem != null)
                    {
                        mercNormalPanelShopItem.SetData(itemdata);
                    }
                }
            }
            else if (_param == 2)
            {
                EEquipOrder[] equipOrder = new EEquipOrder[1];
                equipOrder[0] = EEquipOrder.EEquip_Ammo;

                items = GameContext.GetItemBizTemplate().GetGreateValueData(equipOrder);
            }

            CoroutineUtil.StartCoroutine(FlashMainItemShow(_param));
        }
        
        //点击礼包类型
        private IEnumerator UpdateGiftBagType(int param)
        {
            yield return new WaitForEndOfFrame();
            // Only a toggle that is active in the hierarchy is clicked, so a sub-tab whose toggle
            // is hidden stays unselected.
            if (GetBhvr().BizShopToggle[param].gameObject.activeInHierarchy == true)
            {
                GetBhvr().BizShopToggle[param].gameObject.SendMessage(Message.BTN_CLICK);
            }
        }
        
        //刷新
        private IEnumerator FlashMainItemShow(int param)
        {
            yield return new WaitForEndOfFrame();

            // repositionNow makes each of the three grids lay out its children again, which picks
            // up the rows UpdateShowType added. Only the scroll view of the current sub-tab is
            // then moved back to its start.
            GetBhvr().WeapGrid.repositionNow = true;
            GetBhvr().MercGrid.repositionNow = true;
            GetBhvr().PropGrid.repositionNow = true;
            
            if (checkTypeInstance == 0)
            {
                GetBhvr().WeapScrollView.ResetPosition();
            }
            else if (checkTypeInstance == 1)
            {
                GetBhvr().MercScrollView.ResetPosition();
            }
        }

        private enum CheckGiftBag
        {
            EAllType = 0,
            EEquipMent,
            ECompen,
            EParts,
            EExperience,
            choiceness,
        };

        /// <summary>
        /// The values index ChoosePanleToggle and are what OnTabClick sends as indexes, so their
        /// order follows the tab toggles.
        /// </summary>
        public enum CheckType
        {
            ETreasureBox = 0,
            ECheckEnhance,
            EDailyShop,
            ECheckLibao,
        };

        /// <summary>The answers to shop purchases come here; the window is made once.</summary>
        public override void Init()
        {
            base.Init();
            NetworkDispatcher.GetInstance().Register<PlayerBizPacket>(OnBuyAnswer);
        }

        /// <summary>
        /// The server answered a purchase (Time the shop index, Kind the EErrorCode): a refusal is
        /// told to the player; the new coins, items and day counts come with the player info.
        /// </summary>
        private void OnBuyAnswer(PlayerBizPacket packet)
        {
            // Kind carries the error code. Success shows the "got equipment" notice, and any other
            // code goes to ServerMessageHandler.
            bool bought = packet.Kind == (ushort)EErrorCode.E_ECode_Succeed;
            if (!bought)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Kind);
            }
            else
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_GetEquipSucced));
            }
            // Runs for both outcomes, with Time passed as the shop index, so the gift-bag buying
            // panel learns the result whether or not the purchase went through.
            BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>.GetInstance().OnBuyAnswer(packet.Time, bought);
        }

        /// <summary>
        /// A tab's toggle opens its tab; the click that opening sends to the shown tab's toggle opens
        /// nothing more.
        /// </summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(ShopBhvr.GroupKey.OnTabClick, index => { if ((CheckType)index != CurrentCheckType) OpenTab((CheckType)index); });
        }

        /// <summary>
        /// Opens the shop on the tab (its toggle is clicked at the end of the frame); param picks the
        /// tab's sub-tab.
        /// </summary>
        public void OpenTab(CheckType checkType, int param = 0)
        {
            // Both fields are set before the coroutines start because each coroutine reads them
            // only at the end of the frame. A second OpenTab in the same frame makes the earlier
            // coroutines read the newer values.
            CurrentCheckType = checkType;
            checkTypeInstance = param;
            OpenWindow();
            CoroutineUtil.StartCoroutine(UpdateItems(param));
            // The tab's goods: the enhance tab's weapon, armour or ammo lists, the gift bags of
            // the kind param names, or the biz shop's sub-tab.
            if (checkType == CheckType.ECheckEnhance)
            {
                CoroutineUtil.StartCoroutine(UpdateShowType(param));
            }
            else if (checkType == CheckType.ECheckLibao)
            {
                CoroutineUtil.StartCoroutine(UpdateGiftBagItems(param));
                // Both run for the gift-bag tab: the first clicks the sub-tab toggle and the
                // second fills the list for the gift-bag kind that param names.
                CoroutineUtil.StartCoroutine(UpdateDailyShopItems(param));
            }
            else if (checkType == CheckType.EDailyShop)
            {
                CoroutineUtil.StartCoroutine(UpdateGiftBagType(param));
            }
        }

        /// <summary>
        /// The day's purchase counts changed: clicks the current tab again at the end of the frame so
        /// its items are shown anew.
        /// </summary>
        public void UpdateDayShopState()
        {
            // Passes checkTypeInstance, but UpdateItems clicks the toggle chosen by
            // CurrentCheckType, so the clicked toggle belongs to the tab opened last.
            CoroutineUtil.StartCoroutine(UpdateItems(checkTypeInstance));
        }
    }
}
