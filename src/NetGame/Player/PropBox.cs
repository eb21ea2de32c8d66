/*
 * Holds a player's three prop slots, counts down each slot's cooldown every tick and controls when
 * a prop may be used. A caller passes a callback to Use. The slot invokes it only when the slot
 * holds an item, has stock left and has no cooldown running. Through its out flags the callback
 * decides whether the slot starts its cooldown and whether it loses one unit. Slots are created
 * once in the constructor and filled later through Init.
 */
using System;
using UnityEngine;

namespace NetGame.Player
{
    public class PropBox
    {
        public enum PropSlot
        {
            Prop1 = 0,
            Prop2,
            Prop3,
            Count,
        }

        /// <summary>
        /// Count is the sentinel after the three real slots, so PropCount is 3 and sizes the slot
        /// array.
        /// </summary>
        public const int PropCount = (int)PropSlot.Count;

        private PropItem[] mProps = new PropItem[PropCount];
        public PropBox()
        {
            for (int i = 0; i < mProps.Length; i++)
            {
                // Each slot stores its own array index, which FindIndex returns and Use passes to
                // the callback.
                mProps[i] = new PropItem(i);
            }
        }        

        public PropItem[] Props
        {
            get { return mProps; }
        }

        public void Tick(float deltaTime)
        {
            foreach (var prop in mProps)
            {
                // Slots with no item (type id 0 or below) are skipped, so their cooldown does not
                // advance.
                if (prop.IsValid())
                {
                    prop.Tick(deltaTime);
                }
            }
        }

        public delegate bool DealUsePropFunc(int propIndex, int itemTypeId, out bool isBeginCD, out bool isCountDown);

        public bool Use(int propIndex, DealUsePropFunc func)
        {
            // An out-of-range index returns false without invoking the callback.
            if (propIndex < 0 || propIndex >= mProps.Length) return false;

            return mProps[propIndex].Use(func);
        }

        public int FindIndex(int itemTypeId)
        {
            foreach(var item in Props)
            {
                // Returns the first slot holding this type, or -1 when no slot does.
                if (item.ItemTypeId == itemTypeId)
                    return item.Index;
            }
            return -1;
        }

        public PropItem GetProp(PropSlot slot)
        {
            var index = (int)slot;
            if (index < 0 || index >= mProps.Length) return null;
            if (mProps[index] == null) return null;
            return mProps[index];
        }

        public class PropItem
        {
            public int Index;
            public int ItemTypeId;
            public int Count;
            public float MaxCD;
            public float CurCD;

            public PropItem(int index)
            {
                Index = index;
            }

            public void Init(int itemTypeId, int count)
            {
                ItemTypeId = itemTypeId;
                Count = count;
                // MaxCD is reset to 0 here, so BeginCD starts no cooldown until MaxCD is set
                // elsewhere.
                MaxCD = 0;
                CurCD = 0;
            }

            public void BeginCD()
            {
                CurCD = MaxCD;
            }

            public void CostProp(int count)
            {
                Count -= count;
                // Stock never goes negative: with Count 2, a cost of 5 leaves 0. The PvP prop view
                // is refreshed only while it is active.
                if (Count < 0) Count = 0;

                if (Gameplay.BehaviourLocator<Gameplay.PvpPropView, UISystem.PVPPropBhvr>.GetInstance().isActive)
                {
                    Gameplay.BehaviourLocator<Gameplay.PvpPropView, UISystem.PVPPropBhvr>.GetInstance().RefreshProp(ItemTypeId);
                }
            }

            public void Tick(float deltaTime)
            {
                if (CurCD > 0f)
                {
                    CurCD -= deltaTime;
                }
                // Overshoot is clamped, so CurCD 0.1 with deltaTime 0.3 becomes exactly 0, which
                // IsCanUse requires.
                if (CurCD <= 0f)
                {
                    CurCD = 0f;
                }
            }

            public bool IsValid()
            {
                return ItemTypeId > 0;
            }

            public bool IsCanUse()
            {
                if (Count <= 0) return false;
                if (CurCD != 0) return false;

                return true;
            }

            public bool Use(DealUsePropFunc func)
            {
                if (func == null) return false;

                if (IsValid())
                {
                    if (IsCanUse())
                    {
                        bool isBeginCD = true, isCountDown = true;
                        // Cooldown and stock change only when the callback reports success. Count
                        // cannot drop below zero here because IsCanUse has already ensured it is
                        // at least 1.
                        if (func.Invoke(Index, ItemTypeId, out isBeginCD, out isCountDown))
                        {
                            if (isBeginCD)
                            {
                                BeginCD();
                            }
                            if (isCountDown)
                            {
                                Count--;
                            }

                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
