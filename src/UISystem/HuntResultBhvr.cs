/*
 * Holds coin and exp labels, ResultItem slots and an effect position for a hunt result, with
 * ShowHunt = 0 and hide keys.
 */
using UnityEngine;

namespace UISystem
{
	public class HuntResultBhvr : UIBehavior
	{
		public enum GroupKey
		{
			ShowHunt = 0,
			hide
		}
		public UILabel mCoin;
		public UILabel mExp;
		public ResultItem[] Item;

		public GameObject EffectPos;
	}


}
