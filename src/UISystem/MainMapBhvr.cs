/*
 * Holds the main map panel: level info and requirement labels, drop and star rows, enter and reset
 * roots, three box state arrays, a chapter label, an EndlessList, main and elite toggles, and
 * previous and next buttons. GroupKey has nine keys, from HideBtn = 0 to OnClickTipBtn = 8.
 */
using System;
using UnityEngine;
using CSVData;
namespace UISystem
{
	public class MainMapBhvr : UIBehavior
	{
        public enum GroupKey
        {
            HideBtn = 0,
            MapTypeBtn,
            BeginGameBtn,
            QuickFinishBtn,
			OnNextClick,
			OnPreviousClick,
            OnBoxClick,
            Reset,
            OnClickTipBtn,
        }

        public UILabel OutlandName;
        public UILabel CostEnargy;
        public UILabel EnterLimit;
        public UILabel NeedPower;
        public UILabel NeedDefense;
        public UILabel MyPower;
        public UILabel MyDefense;
        public UILabel PowerLabel;
        public UILabel DefenseLable;
        public UISprite OutlandImage;
        public GameObject IsSnipe;
        public UILabel DropExp;
        public UILabel DropCoin;
        /// <summary>
        /// StarItem pairs achieved and not-achieved objects with a text label. [Serializable] lets
        /// Unity store the StarItems array.
        /// </summary>
        [Serializable]
        public class StarItem
        {
            public GameObject AchievedObj;
            public GameObject NotAchievedObj;
            public UILabel Text;
        }

        public UILabel StarCount;
        public UILabel StarAllCount;
        /// <summary>
        /// DropItem groups one drop's root, icon, color sprite, UIMessageTriger, debris object and
        /// tip position.
        /// </summary>
        [Serializable]
        public class DropItem
        {
            public GameObject RootObj;
            public UISprite ItemIcon;
            public UIMessageTriger Triger;
            public UISprite ItemColor;
            public GameObject EquipDebris;
            public Transform TipPos;
        }
        public DropItem[] DropItems;
        public StarItem[] StarItems;

		public GameObject EnterBtnRoot;
		public GameObject ResetBtnRoot;

        /// <summary>
        /// Closed, opened and empty boxes are three separate arrays, each with its own length.
        /// </summary>
        public GameObject[] ClosedBoxes;
        public GameObject[] OpenedBoxes;
        public GameObject[] EmptyBoxes;

		public UILabel ChapterName;
		public EndlessList EndlessList;
 
 
		/// <summary>
		/// NGUI groups toggles by their own group number, which is not set here.
		/// </summary>
		public UIToggle MainToggle;
		public UIToggle EliteToggle;
		public UIButton PreBtn;
		public UIButton NextBtn;

	}

}
