using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace Gameplay{
    /// <summary>
    /// Holds the reset interval with its unit, plus equip group slots sized to the maximum group
    /// count.
    /// </summary>
    public sealed class ResetTimer : ObClassBase{

		private CharacterDataHub mSelf;
		public int Interval;
		private int mEquipCount;
		/// <summary>
		/// Interval is counted in this unit.
		/// </summary>
		public enum TimeType{Day, Hour, Minute};
		public TimeType Unit;
		
		private bool isChanged;
		private EquipItem[] mEquipGroup = new EquipItem[EquipmentConstData.MAX_EQUIP_GROUP_COUNT];
        private List<SPlayerInfoEquipGroupNode> mEquipSystemData = new List<SPlayerInfoEquipGroupNode>();

		public ResetTimer(){
		}

		/// <summary>
		/// Time left before the item expires, in whole days, else hours, else minutes (Unit and
		/// Interval keep the count); empty for an item that never expires.
		/// </summary>
		public string GetItemCD(EquipItem item){
			if (item.DeadTime == 0){
				return string.Empty;
			}
			int left = Mathf.Max(item.limitTime, 0);
			if (left >= 86400){
				Unit = TimeType.Day;
				Interval = left / 86400;
				return Interval + "d";
			}
			if (left >= 3600){
				Unit = TimeType.Hour;
				Interval = left / 3600;
				return Interval + "h";
			}
			Unit = TimeType.Minute;
			Interval = left / 60;
			return Interval + "m";
		}

    }
}
