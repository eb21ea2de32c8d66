/*
 * Holds the gift pack details window: price and coin icon, success and detail panels, titles, a
 * confirm object and per-item rows of count, name, icon and grade icon. Keys 0 and 1 buy the pack
 * and close the window.
 */
using GameResource;
using UnityEngine;
using System;
using CSCommon.CSDefine;
using Framework.ObjectPool;
using CSCommon.EventSystem;
using GameCore;
using Utility;
using GameLogic;
using Protocol;

namespace UISystem
{
	public class PackDetailsBhvr : UIBehavior
	{

		public enum GroupKey : int
		{
			//购买礼包
			OnBuyGiftBag = 0,
			//关闭窗口
			OnCloseWin = 1,
		}

		public UILabel labelPrice;
		public UISprite spriteCoinIcon;
		public GameObject goScuess;
		public GameObject goDetail;
		public UILabel title;
		public UILabel BuyTitle;

		public GameObject goSure;

		public DetailItem[] detailItem;


		[Serializable]
		public class DetailItem
		{
			public UILabel labelCount;
			public UILabel labelName;
			public UISprite spriteIcon;
			public UISprite spriteGradeIcon;
		}

		public GameObject[] goItem;
	}
}
