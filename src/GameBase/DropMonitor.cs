/*
 * Spawns item pickups at world positions and keeps one globally reachable instance. Initialize
 * registers the instance and sets up the PickupDropper pool, Destroy clears both, and Update
 * forwards every frame to PickupDropper. Drop starts a coroutine that fetches the current
 * outland's drop entries from DropTable, spawns each eligible one, and in challenge outlands
 * records boss or elite drop types when no treasure box dropped. DropHp spawns a single health
 * pickup when the outland level allows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CSVData;
using Gameplay;

namespace GameBase
{
    public class DropMonitor : Actor
    {
        /// <summary>
        /// Set by Initialize and cleared by Destroy, so Instance returns null outside that span.
        /// </summary>
        private static DropMonitor mInstance = null;
        private int DropGroup = 0;
        
        public static DropMonitor Instance
        {
            get
            {
                return mInstance;
            }
        }
        
        public override void Initialize()
        {
            mInstance = this;
            PickupDropper.Instance.initializePool();
        }
        
        public override void Destroy()
        {
            mInstance = null;
            PickupDropper.Instance.destroyPool();
            // The pool is torn down before the base Actor cleanup runs.
            base.Destroy();
        }
        
        public void Update()
        {
            PickupDropper.Instance.update();
        }
        
        public List<DropEntry> GetDropItems(int dropGroupId, DropType dropType)
        {
            //查找掉落表
            List<DropEntry> items = DropTable.Instance.GetDropItems(dropGroupId,dropType);
            return items;
        }
        
        public void Drop(DropType type, Vector3 pos)
        {
            this.StartCoroutine(_Drop(type,pos));
        }

		IEnumerator _Drop(DropType type, Vector3 pos)
		{
			// The spawn is deferred until the end of the current frame.
			yield return new WaitForEndOfFrame();
			GamePlay CurrentPlay = GamePlay.Instance;
			// The drop group comes from the current outland parameters, not from the caller.
			int DropGroup = CurrentPlay.OutlandParam.DropGroupId;
			bool HasDropped = false;
            foreach(DropEntry CurrentItem in GetDropItems(DropGroup, type))
			{
				if(CurrentItem == null) continue;

                // Entries typed "Enemy" or "HpBottle" are skipped here and never spawned by this
                // loop.
                if (CurrentItem.dropItemType == "Enemy" )
                    continue;

                if(CurrentItem.dropItemType == "HpBottle")
                {
                    continue;
                }

                _DropAt(pos,CurrentItem);
				
				// A treasure box in a treasure outland also triggers DropTreasureBox and sets
				// HasDropped, which suppresses the challenge bookkeeping below.
				if( CurrentItem.pickupType == PickupObj.PickupType.TreasureBox )
				{
					if( CurrentPlay.OutlandInfo.GetOutlandType() == EOutlandType.Treasure )
					{
						if( CurrentPlay.OutlandInfo.GetOutlandType() == EOutlandType.Treasure)
						{
							CurrentPlay.DropTreasureBox();
						}
						HasDropped = true;
					}
				}
			}
			if(!HasDropped)
			{
				if(CurrentPlay.OutlandInfo.GetOutlandType() == EOutlandType.Challenge )
				{
					switch(type)
					{
						case DropType.BossDrop11:
						case DropType.BossDrop21:
						case DropType.BossDrop22:
						case DropType.BossDrop23:
						case DropType.BossDrop24:
						case DropType.BossDrop31:
						case DropType.BossDrop32:
						case DropType.BossDrop33:
						case DropType.BossDrop34:
						case DropType.BossDrop35:
							// Boss types map to the enum member one value lower, e.g. a type with
							// underlying value 12 gives 11.
							CurrentPlay.BossDropType = type - 1;
							break;
						case DropType.EliteDrop11:
						case DropType.EliteDrop21:
						case DropType.EliteDrop22:
						case DropType.EliteDrop31:
						case DropType.EliteDrop32:
						case DropType.EliteDrop33:
						case DropType.EliteDrop34:
							// Elite types map to the member four values lower.
							CurrentPlay.EliteDropType = type - 4;
							break;
						// Any other type resets both fields to the plain Boss and Elite types.
						default :
							CurrentPlay.BossDropType = DropType.Boss;
							CurrentPlay.EliteDropType = DropType.Elite;
							break;
					}
				}
			}
		}

        private void _DropAt(Vector3 pos, DropEntry item)
        {
            ItemTypeUtil.ParseItemType(item.dropItemId);

            // Drop entries pass their count cast to int; Once entries spawn without a count; any
            // other type spawns nothing.
            if (item.dropItemType.Equals(DropItemType.Drop))
                PickupDropper.Instance.PickUp(pos, item.pickupType, item.dropItemId, (int)item.count);
            else if (item.dropItemType.Equals(DropItemType.Once))
                PickupDropper.Instance.PickUp(pos, item.pickupType, item.dropItemId);
        }

        public void DropHp(Vector3 pos)
		{
			// If the controller or pawn is null, the check passes and the drop goes ahead.
			if(PlayerController.TheController!=null && PlayerController.TheController.MainPawn!=null
				&& PlayerController.TheController.MainPawn.Dead  )
				return ;	//if main pawn dead yet , drop nothing.				
        	GamePlay gp = GamePlay.Instance;
			H05OutlandLevel lv = CSVData.Outland.Instance.GetH05OutlandLevel(gp.OutlandInfo.GetOutlandType());
			if(lv.CanDropHp())
			{
                // A synthetic Once entry routes through _DropAt, spawning one Medical pickup with
                // id HpBottle.
                DropEntry hpDropItem = new DropEntry();
				hpDropItem.dropItemType = DropItemType.Once;//once
                hpDropItem.dropItemId = "HpBottle";
				hpDropItem.pickupType = PickupObj.PickupType.Medical;
                _DropAt(pos, hpDropItem);
			}
        }
    }
}
