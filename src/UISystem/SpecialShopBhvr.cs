/*
 * Holds the special shop window's endless list and a single event key, OnHide with value 0, for
 * closing it.
 */
using System.Collections.Generic;
using GameResource;
using UnityEngine;
using CSCommon.CSDefine;
using Framework.ObjectPool;
using CSCommon.EventSystem;
using GameCore;
using Utility;
using GameLogic;
using Protocol;

namespace UISystem
{
    /// <summary>
    /// 埃尔芙商店
    /// </summary>
	public class SpecialShopBhvr : UIBehavior
	{
		public EndlessList List;
		public enum GroupKey : int
		{
			OnHide = 0,
		}
	}
}
