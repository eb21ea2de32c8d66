/*
 * Holds the sign-in pack window's required-day label and reward items, with Hide, value 0, as its
 * only event key.
 */
using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameLogic;
using GameCore;
using Utility;
using GameResource;

namespace UISystem
{
	public class SignInPackBhvr : UIBehavior
	{
		public UILabel NeedDay;
		public NormalItem[] item;

		public enum GroupKey : int
		{
			/// <summary>
			/// 隐藏窗口
			/// </summary>
			Hide = 0,
		}
	}
}
