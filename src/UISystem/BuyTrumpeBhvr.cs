/*
 * Holds the cost label, icon sprite and the fixed-value confirm and cancel event keys of a
 * purchase confirmation window.
 */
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
	public class BuyTrumpeBhvr : UIBehavior
	{
		public UILabel costNum;
		public UISprite spriteIcon;

		public enum GroupKey : int
		{
			/// <summary>
			/// 确认按钮
			/// </summary>
			confirm = 0,
			cancel = 1,
		}
	}
}
