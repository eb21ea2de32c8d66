/*
 * Holds labels comparing recommended and current damage and defence, plus the event keys for the
 * prompt's continue and go-to-upgrade buttons.
 */
using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameCore;
using GameLogic;

namespace UISystem
{
    public class DmgNotEnoughBhvr : UIBehavior
	{
		public enum GroupKey : int
		{
			/// <summary>
			/// 继续!的Key
			/// </summary>
			OnContinueClick,

			/// <summary>
			/// 前往强化!的Key
			/// </summary>
			OnUpgradeClick
		}

		public UILabel RecDamage;
		public UILabel CurDamage;
		public UILabel RecDefence;
		public UILabel CurDefence;
	}
}
