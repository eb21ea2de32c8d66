/*
 * Turns the level's door layer mask into per-purpose navigation masks and keeps door visuals in
 * line with it. The level mask packs two bits per door: bit 2*id marks the door open and bit
 * 2*id+1 marks it half open. Load reads the level config's mask, then CalcMask derives one mask
 * for each purpose and SetNavMeshAppearance sets each scene door's state. ChangeDoorState edits
 * the bits, recomputes the masks, pushes them to AI pawns and monster function objects, and
 * rebakes the guide scene. GetNavMeshMask serves the masks to callers.
 */
using UnityEngine;
using CSVData;
using Gameplay;

namespace GameBase
{
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
    public class NavMeshManager
    {
        /// <summary>
        /// Count is 6 and sizes mMasks. The names after Count are aliases sharing an earlier
        /// member's value, so for example Walkable and LAND read the NpcWalk mask.
        /// </summary>
        public enum NavMeshMaskType
        {
            NaviArrowWin,
            MonsterWalk,
            NpcWalk,
            FrogWalk,
            MercenaryFollow,
            MercenaryFight,
            Count,
            Walkable = NpcWalk,
            LAND = NpcWalk,
            MonsterMask = MonsterWalk,
            Enemy = MonsterWalk,
            BackgroundAIMask = MonsterWalk,
            DEEP_WATER = FrogWalk,
            Object = MercenaryFollow,
        }

        private const int mDefaultMask = 0x1;

        private const int mMonsterAddionalMask = 0x8;

        private const int mOutlandLevelExceptHalfOpen = 0x5555555f;

        /// <summary>
        /// Starts at 0. A Load with a null config or a null NavMeshLayerMask leaves whatever value
        /// it already had.
        /// </summary>
        private int mOutlandLevelLayerMask = 0;

        private int[] mMasks = new int[(int)NavMeshMaskType.Count];

        public void Load(OutlandLevelCfg cfg)
        {
            if (cfg != null)
            {
                if (cfg.NavMeshLayerMask != null)
                {
                    mOutlandLevelLayerMask = cfg.NavMeshLayerMask.GetMask();
                }
                else
                {
                    Debug.LogError("[NavMgr] NavMeshLayerMask is unasigned.");
                }
            }
            this.CalcMask();

            this.SetNavMeshAppearance();
        }

        private void CalcMask()
        {
            // Bit 0 is forced on in every mask here. This one then clears bits 5 and 4, because *
            // and - bind tighter than << and the shifts evaluate to 1 << 5 and 1 << 4. For
            // example, a level mask of 0x3C gives 0x0D.
            mMasks[(int)NavMeshMaskType.NaviArrowWin] = (1 | mOutlandLevelLayerMask) & ~(0x1 << (5 * 2 - 5)) & ~(0x1 << 5 * 2 - 5 - 1);

            // Bits 0 and 3 are always on for monsters, on top of the level bits.
            mMasks[(int)NavMeshMaskType.MonsterWalk] = 0x9 | mOutlandLevelLayerMask;

            // Clears bit 5 only; a level mask of 0x30 gives 0x11.
            mMasks[(int)NavMeshMaskType.NpcWalk] = (1 | mOutlandLevelLayerMask) & ~(0x1 << 5);

            // The shifts are 2 << 5 and 1 << 5, so bits 6 and 5 (0x60) are cleared.
            mMasks[(int)NavMeshMaskType.FrogWalk] = (1 | mOutlandLevelLayerMask) & ~((2 << 5 * 2 - (4 + 1)) | (1 << 5 * 2 - (4 + 1)));

            // Bits 0, 3 and 4 are forced on whatever the level mask holds.
            mMasks[(int)NavMeshMaskType.MercenaryFollow] = 0x1 | 0x10 | mOutlandLevelLayerMask | 0x8;

            // Clears bits 3, 4 and 5 (0x38), the opposite of the follow mask, which forces bits 3
            // and 4 on.
            mMasks[(int)NavMeshMaskType.MercenaryFight] = (1 | mOutlandLevelLayerMask)
                & ~(0x1 << 5) & ~(0x8 | 0x10);
        }

        private void SetNavMeshAppearance()
        {
            NavDoor[] navDoors = Object.FindObjectsOfType(typeof(NavDoor)) as NavDoor[];
            
            foreach (NavDoor tmpDoor in navDoors)
            {
                // Null entries in the found array are skipped.
                if (tmpDoor == null)
                {
                    continue;
                }
                // The half-open bit is tested first, so a door with both bits set is shown half
                // open. For door 1 the half-open bit is 0x8 and the open bit is 0x4; with neither
                // set, the door is closed.
                if ((0x1 << (tmpDoor.DoorId * 2 + 1) & mOutlandLevelLayerMask) > 0)
                {
                    tmpDoor.SetDoorState(NavDoor.NavDoorState.HalfOpen);
                }
                else if ((0x1 << tmpDoor.DoorId * 2 & mOutlandLevelLayerMask) > 0)
                {
                    tmpDoor.SetDoorState(NavDoor.NavDoorState.Open);
                }
                else
                {
                    tmpDoor.SetDoorState(NavDoor.NavDoorState.Close);
                }
            }
        }

        public int GetNavMeshMask(NavMeshMaskType type)
        {
            int typeValue = (int)type;

            // Any value outside 0 to 5, including Count itself, falls through to the mask with
            // only bit 0 set.
            if (typeValue >= 0 && typeValue < mMasks.Length)
            {
                return mMasks[typeValue];
            }

            return 0x1;
        }

        public void ChangeDoorState(int doorId, NavDoor.NavDoorState state)
        {
            if (state == NavDoor.NavDoorState.Close)
            {
                // Closing clears both of the door's bits; for door 2 that is 0x10 and 0x20.
                mOutlandLevelLayerMask &= ~((0x1 << (doorId * 2)) | (0x2 << (doorId * 2)));
            }
            else if (state == NavDoor.NavDoorState.HalfOpen)
            {
                // Half open sets only the upper bit and leaves the open bit as it was. An open
                // door therefore ends up with both bits set, which SetNavMeshAppearance shows as
                // half open.
                mOutlandLevelLayerMask |= 0x2 << (doorId * 2);
            }
            else if (state == NavDoor.NavDoorState.Open)
            {
                mOutlandLevelLayerMask &= ~(0x2 << (doorId * 2));
                // Open clears the half-open bit and sets the open bit; for door 2 the mask loses
                // 0x20 and gains 0x10.
                mOutlandLevelLayerMask |= 0x1 << (doorId * 2);
            }

            // The masks must be recomputed before the pawns below re-read them.
            this.CalcMask();

            // update the navMesh in level map
            if (GameFlow.GetMyPlayer() != null)
            {
                // Enemies and function objects are updated only when the local player exists; the
                // guide rebake below runs either way.
                foreach (GameAI.AIPawn tempAI in GameFlow.GetMyPlayer()
                .GetEnemies<GameAI.AIPawn>())
                {
                    tempAI.UpdatewalkableMask();
                }
                foreach (IFuncObj obj in FuncObjRegistry.GetFuncList())
                {
                    if (obj.GetGameObject() != null)
                    {
                        if (obj.GetGameObject().activeSelf)
                        {
                            // Only active objects whose function type falls within the monster bit
                            // mask are refreshed, through a cast to LittleUtility.
                            if (FuncObjFilter.NumIsWithinBitMask(
                                obj.GetFuncObjType(), FuncObjFilter.FUNC_MONSTER))
                            {
                                LittleUtility tempLittle = obj as LittleUtility;
                                tempLittle.UpdatewalkableMask();
                            }
                        }
                    }
                }
            }

            GuideHelper.GetInstance().BakeScene(true);
        }
    }
#pragma warning restore 0168 // variable declared but not used.
#pragma warning restore 0219 // variable assigned but not used.
#pragma warning restore 0414 // private field assigned but not used.
}
