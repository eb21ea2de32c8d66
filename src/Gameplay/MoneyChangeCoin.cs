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
        }
    }
}
