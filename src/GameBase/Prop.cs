/*
 * Turns the items in the character's item slots into usable props and forwards their use to the
 * main character. PropsContainer.LoadProps reads three equip positions for the current outland
 * mode and builds one Prop per slot, which GetProp then returns by slot. Each Prop caps its count
 * by the per-type CSV limit and scales its cooldown by the pawn's cooldown reduction. Use and
 * UseExceptCount both need a positive count and a passing PrepareInGame check before they call the
 * pawn's UseProp. FuncProp only passes its type id to the pawn's UseFuncProp.
 */
namespace GameBase
{
    /// <summary>
    /// 物品
    /// </summary>
    public class Prop
    {
        public uint ItemTypeId;
        /// <summary>
        /// Use lowers this count; once it is zero or below, Use and UseExceptCount return false.
        /// </summary>
        public Gameplay.SecureInt Count;
        public string IconStr;
        public float MaxCD;
        public float SynCD;

        public Prop(Gameplay.EquipItem item, PlayerPawnBase pawn)
        {
            ItemTypeId = item.BaseData.TypeId;
            uint count = item.Count;
            CSVData.PropsData csv = CSVData.PropsCsv.Instance.GetPropsDataByTid(ItemTypeId);
            if (null != csv)
            {
                // The cap applies only when PVETickInCount is at least 1. For example, 5 items
                // with a limit of 3 give Count 3, while a limit of 0 leaves Count at 5.
                if (csv.PVETickInCount >= 1)
                {
                    if (count > csv.PVETickInCount)
                    {
                        count = (uint)csv.PVETickInCount;
                    }
                }
            }
            Count = (int)count;
            IconStr = item.BaseData.Icon;
            // With no pawn, the base cooldown is used unchanged.
            if (pawn == null)
            {
                MaxCD = item.BaseData.CoolDown;
            }
            else
            {
                // A factor of 0.2 gives MaxCD = CoolDown * 0.8. A reduction of 0.999 or more would
                // make the factor near zero or negative, so it falls back to 1, which means no
                // reduction.
                float factor = 1f - pawn.UseProperty.AddPropCoolDownFactor;
                if (factor < 0.001f)
                    factor = 1f;
                MaxCD = item.BaseData.CoolDown * factor;
            }
            SynCD = 0f;
        }

        /// <summary>
        /// 使用
        /// </summary>
        public bool Use()
        {
            // Returns false only for an empty count or a failed preparation. It returns true even
            // when no main character is found or UseProp fails, and in those cases Count is
            // unchanged.
            if (Count <= 0)
                return false;
            if (!PrepareInGame())
                return false;
            Pawn pawn = Shortcut.GetMainChar() as Pawn;
            if (pawn != null)
            {
                // The prop view decides the branch. If the view exists but is not usable, UseProp
                // runs and Count drops only on success. If the view is usable but lacks this prop,
                // the view is switched off and refreshed, and Count drops without calling UseProp.
                // If there is no view, every condition fails and nothing happens.
                if (null != Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance() && !Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().IsUsable)
                {
                    if (pawn.UseProp((int)ItemTypeId))
                        --Count;
                }
                else if (null != Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance() && Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().IsUsable && !Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().HasProp(ItemTypeId))
                {
                    Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().IsUsable = false;
                    Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().Refresh(true);
                    --Count;
                }
                else
                {
                    if (null != Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance() && Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().IsUsable && Gameplay.BehaviourLocator<Gameplay.PropView, UISystem.PropBhvr>.GetInstance().HasProp(ItemTypeId) && pawn.UseProp((int)ItemTypeId))
                        --Count;
                }
            }
            return true;
        }

        /// <summary>
        /// 使用
        /// </summary>
        public bool UseExceptCount()
        {
            // Uses the same gates as Use, but ignores UseProp's result and never changes Count.
            if (Count <= 0)
                return false;
            if (!PrepareInGame())
                return false;

            Pawn pawn = Shortcut.GetMainChar() as Pawn;
            if (pawn != null)
            {
                pawn.UseProp((int)ItemTypeId);
            }
            return true;
        }

        /// <summary>
        /// 准备
        /// </summary>
        private bool PrepareInGame()
        {
            // Fails when GameFlow or its GamePlay is missing, or when GamePlay.Instance is null.
            // Otherwise the answer comes from UsePropPrepare for this type id.
            if (null == Gameplay.GameFlow.GetInstance() || null == Gameplay.GameFlow.GetInstance().GetGamePlay())
                return false;

            GamePlay gg = GamePlay.Instance;
            if(ReferenceEquals(gg,null))
                return false;
            return gg.UsePropPrepare(ItemTypeId);
        }

        /// <summary>
        /// 可以使用
        /// </summary>
        public bool IsCanUse()
        {
            PlayerPawnBase pawn = Shortcut.GetMainChar();
            if (pawn == null)
                return false;
            ItemType itemType = ItemTypeUtil.ParseItemType(ItemTypeId);
            // Health items need only a main character to exist.
            if (itemType == ItemType.HEALTH)
                return true;

            PawnBase target = Shortcut.GetViewTarget();
            // Blocked when the view target is someone other than the main character, or when a
            // view target exists and the pawn holds no weapon. With no view target, a pawn without
            // a weapon may still use the prop.
            if (target != null && (target != Shortcut.GetMainChar() || pawn.Weapon == null))
                return false;
            if (pawn.Weapon != null)
            {
                // Also blocked while the held weapon is itself a prop item.
                if (ItemTypeUtil.IsPropItem(ItemTypeUtil.ParseItemType((uint)pawn.Weapon.ItemWeapon.ItemTypeId)))
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 功能道具
    /// </summary>
    public class FuncProp
    {
        public uint ItemTypeId;

        public FuncProp(Gameplay.ItemBaseData item)
        {
            ItemTypeId = item.TypeId;
        }

        /// <summary>
        /// 使用
        /// </summary>
        public void Use()
        {
            Pawn pawn = Shortcut.GetMainChar() as Pawn;
            if (pawn != null)
            {
                pawn.UseFuncProp((int)ItemTypeId);
            }
        }
    }

    public class PropsContainer
    {
        /// <summary>
        /// Each member's index matches the order of mScope: ACTIVESKILL1 reads ItemInfo1Id, Prop2
        /// reads ItemInfo2Id and CHANGEEQUIP2 reads ItemInfo3Id. Count sizes the array at 3.
        /// </summary>
        public enum PropSlot
        {
            ACTIVESKILL1,
            Prop2,
            CHANGEEQUIP2,
            Count
        }

        public enum FuncPropSlot
        {
            HpAdd,
            Count
        }

        /// <summary>
        /// Position i fills mProps[i].
        /// </summary>
        static EEquipPos[] mScope =
        {
            EEquipPos.ItemInfo1Id,
            EEquipPos.ItemInfo2Id,
            EEquipPos.ItemInfo3Id,
        };

        static bool[] mSimulateFalgs =
        {
            false,
            false,
            false,
        };

        Prop[] mProps = new Prop[(int)PropSlot.Count];
        FuncProp[] mFuncProps = new FuncProp[(int)FuncPropSlot.Count];

        public void LoadProps(Gameplay.CharacterDataHub charDatabase, PlayerPawnBase pawn)
        {
            // A null database leaves the previously loaded props in place.
            if (null == charDatabase)
                return;

            for (int i = 0; i < mScope.Length; ++i)
            {
                EEquipPos pos = mScope[i];
                // GameFlow must already hold a GamePlay, because it is dereferenced here without a
                // check.
                GamePlay game = Gameplay.GameFlow.GetInstance().GetGamePlay();
                Gameplay.EquipItem item = charDatabase.GetEquips().GetItemAt(pos, game.OutlandInfo.GetMode());
                if (null == item)
                {
                    // The slot is reset so that an item removed since the last load does not
                    // linger.
                    mProps[i] = null;
                    continue;
                }

                mProps[i] = new Prop(item, pawn);
            }
        }

        public Prop GetProp(PropSlot slot)
        {
            int index = (int)slot;
            // Out-of-range slots, such as PropSlot.Count, and empty slots both return null.
            if (index < 0 || index >= mProps.Length)
                return null;
            if (null == mProps[index])
                return null;
            return mProps[index];
        }

        public void LoadFuncProps()
        {
        }

        public FuncProp GetFuncProp(FuncPropSlot slot)
        {
            int index = (int)slot;
            // Returns null for out-of-range slots or slots that were never filled.
            if (index < 0 || index >= mFuncProps.Length)
                return null;
            return mFuncProps[index];
        }
    }
}
