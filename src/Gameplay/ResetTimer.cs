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

    }
}
