/*
 * Holds the reward popup's slots: ItemList holds rows, each a root object with item slots made of
 * an icon, background, count, piece marker and tip trigger. The nested classes are Serializable so
 * Unity shows and saves them in the inspector.
 */
using System;
using CSCommon.CSDefine;
using Framework.Misc;
using Framework.ObjectPool;
using GameCore;
using UnityEngine;
using Utility;
using CSCommon.EventSystem;

namespace UISystem
{
	public class ObtainRewardBhvr : UIBehavior
	{
		//所有这个命名一定要和EditorInspector.ObtainRewardBhvrInspetor中对应
		[Serializable]
		public class _Item
		{
			public GameObject RootObj;
			public UISprite Icon; 
			public UISprite BG;
			public UILabel Count;
            public GameObject PiectObj;
			public ItemTipTrigger TipTrigger;
		}

		[Serializable]
		public class _ItemList
		{
			public GameObject RootObj;
			public _Item[] Items;
		}

		public enum GroupKey : int
		{
			Hide = 0,
		}
        /// <summary>
        /// 以这种方式实现多个Items。
        /// </summary>
        public _ItemList[] ItemList;

		public GameObject Sound;
        public GameObject pos;
	}
}
