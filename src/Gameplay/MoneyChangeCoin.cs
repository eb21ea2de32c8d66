using System.Collections.Generic;
using UnityEngine;
using UISystem;
using CSVData;

namespace Gameplay
{
    //游戏币补充框
    public sealed class MoneyChangeCoin : BehaviourLocator<MoneyChangeCoin,MoneyChangeCoinBhvr>
    {
        //自动增加时间
        private const float AutoIncreaseInterval = 0.1f;
        /// <summary>
        /// Amounts start at zero and are filled in when the window is set up.
        /// </summary>
        private uint firstAmount = 0;//2001
        private uint secondAmount = 0;//5001
        private uint thirdAmount = 0;//66001
        private uint fourthAmount = 0;//9001
        //是否点击
        private bool isClicked = false;
        /// <summary>
        /// Holding the button repeats the increase every AutoIncreaseInterval seconds, which is ten
        /// times per second.
        /// </summary>
        private bool isHolding = false;
        //自动增加计时器
        private float autoIncreaseTimer; 
        private bool isAutoIncreasing = false;
        //最低补充日结算阀值（用来判断是否需要重新展示补充日结算界面的）
        private string minSettleThreshold;

        /// <summary>Opens the exchange when the player lacks lackCoin game coins for a purchase.</summary>
        public void PayCoin(object lackCoin)
        {
            OpenWindow();
            ItemBizTemplate.ItemBizData exchange = GetExchange();
            if (exchange != null && exchange.ItemCount > 0)
            {
                StepCount(((int)(uint)lackCoin + exchange.ItemCount - 1) / exchange.ItemCount - changeCount);
            }
        }

        /// <summary>
        /// How many units of the exchange row the player changes at once (at least one).
        /// </summary>
        private int changeCount = 1;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnHide, OnHide);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnChangeBtn, OnChangeBtn);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnAddBtn, OnAddBtn);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnSubBtn, OnSubBtn);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnPressAddBtn, OnPressAddBtn);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnPressSubBtn, OnPressSubBtn);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnReleaseAddBtn, OnRelease);
            GetBhvr().RegisterMessage(MoneyChangeCoinBhvr.GroupKey.OnReleaseSubBtn, OnRelease);
        }

        /// <summary>The coin-exchange row of the shop table: its cost buys its item count of game coins.</summary>
        private ItemBizTemplate.ItemBizData GetExchange()
        {
            List<ItemBizTemplate.ItemBizData> rows = ItemBizTemplate.Instance.GetShopItems(EItemBizType.E_ItemBiz_CoinChange);
            return rows.Count > 0 ? rows[0] : null;
        }

        /// <summary>Opens the exchange on one unit.</summary>
        public override void OpenWindow()
        {
            changeCount = 1;
            base.OpenWindow();
            ShowCount();
        }

        /// <summary>
        /// The most units the player's money pays for (the request carries the count in a byte).
        /// </summary>
        private int GetMaxCount(ItemBizTemplate.ItemBizData exchange)
        {
            uint money = GameContext.GetInstance().PlayerData.AttributeValues[(int)exchange.CostType];
            return (int)Mathf.Clamp(exchange.Cost == 0 ? byte.MaxValue : money / exchange.Cost, 1, byte.MaxValue);
        }

        private void ShowCount()
        {
            ItemBizTemplate.ItemBizData exchange = GetExchange();
            MoneyChangeCoinBhvr bhvr = GetBhvr();
            if (exchange == null || bhvr == null)
            {
                return;
            }
            UITools.FillLabel(bhvr.MoneyText[0], changeCount);
            UITools.FillLabel(bhvr.MoneyText[1], changeCount * exchange.Cost);
            UITools.FillLabel(bhvr.MoneyCountText, changeCount * exchange.ItemCount);
            bhvr.inputLimit.value = changeCount.ToString();
        }

        /// <summary>Changes the count by step, kept between one and what the money pays for.</summary>
        private void StepCount(int step)
        {
            ItemBizTemplate.ItemBizData exchange = GetExchange();
            if (exchange == null)
            {
                return;
            }
            changeCount = Mathf.Clamp(changeCount + step, 1, GetMaxCount(exchange));
            ShowCount();
        }

        private void OnHide()
        {
            isHolding = false;
            CloseWindow();
        }

        private void OnAddBtn()
        {
            StepCount(1);
        }

        private void OnSubBtn()
        {
            StepCount(-1);
        }

        /// <summary>A held add button steps the count up every AutoIncreaseInterval until released.</summary>
        private void OnPressAddBtn()
        {
            isHolding = true;
            isAutoIncreasing = true;
            autoIncreaseTimer = 0f;
        }

        /// <summary>A held subtract button steps the count down every AutoIncreaseInterval until released.</summary>
        private void OnPressSubBtn()
        {
            isHolding = true;
            isAutoIncreasing = false;
            autoIncreaseTimer = 0f;
        }

        private void OnRelease()
        {
            isHolding = false;
        }

        public override void Tick()
        {
            base.Tick();
            if (!isHolding)
            {
                return;
            }
            autoIncreaseTimer += Time.deltaTime;
            while (autoIncreaseTimer >= AutoIncreaseInterval)
            {
                autoIncreaseTimer -= AutoIncreaseInterval;
                StepCount(isAutoIncreasing ? 1 : -1);
            }
        }

        /// <summary>
        /// Changes the chosen units: the shop buys that many units of the exchange row for its
        /// cost (the diamonds the window shows), unless the shop's check of that cost stops it.
        /// </summary>
        private void OnChangeBtn()
        {
            ItemBizTemplate.ItemBizData exchange = GetExchange();
            if (exchange == null)
            {
                return;
            }
            GameContext.GetInstance().BuyType = EBuyType.EBT_Single;
            if (GameContext.GetInstance().RequestBuyGoods(new BaseData.ShopBuyParam(exchange.BizIndex, (uint)changeCount, exchange.CostType, exchange.Cost), true))
            {
                CloseWindow();
            }
        }
    }
}
