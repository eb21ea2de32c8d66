/*
 * Holds one player's profile: identity, levels, head and frame, power, equipment slots, rankings
 * and outland progress. OtherPlayerInfoCache creates these and fills them from server nodes. The
 * equipment accessors read equipItems indexed by EEquipPos. GetItemByPos rejects positions outside
 * constant-table bounds and a constant-table gap. The power methods loop over positions through
 * GetItemByPos and either take the largest attack power or sum the attack powers.
 */
namespace BaseData
{

    public class PlayerFullInfo
    {
        public uint         mCid;
        /// <summary>
        /// OtherPlayerInfoCache treats 0 as "nothing received yet" and sets it to mCid once data
        /// arrives.
        /// </summary>
        public uint         FullCid;            //包含了服务器排序信息的完整Cid
        public string       mCName;
        public byte         mLevel;
        public byte         mVLevel;
        public Gameplay.ItemBaseData         mHead;
        public Gameplay.ItemBaseData         mFrame;
        public uint         Power;
        public uint         mAttack;
        public uint         mDefen;
        /// <summary>
        /// Array length comes from the constant table; slots are indexed by EEquipPos cast to int.
        /// </summary>
        public Gameplay.EquipItem[]       equipItems = new Gameplay.EquipItem[Gameplay.ConstantTable.GetInt(10928)];
        public string       mMoodMsg;
        public uint         mOutUnlockMain;
        public uint         mOutUnlockElite;
        public uint         mOutStarAll;
        public uint         mOutScoreNoend1;
        public uint         mOutScoreNoend2;
        public uint         mOutScoreNoend3;
        public uint         mOutTime1;
        public uint         mOutTime2;
        public uint         mOutTime3;

        public uint mRankPowerEx;          //战力额外排名
        public uint mRankArena;               //竞技场排名

        public uint mMainWeapon;
        public uint mDeputyWeapon;                    //副武器
        public uint mMilitaryRank;//军衔
        public uint mARankGrade;//高难度军衔
        public uint mATopRank;//高难度 高难度名次
        public uint mCustomsNum;//极限模式关卡数量
        public uint mNoEndScore;//无尽模式分数

        public Gameplay.EquipItem mainWeapon;
        public Gameplay.EquipItem deputyWeapon;
        
        /// <summary>
        /// Fields not assigned here, such as the mOutTime values, weapon ids and rank grades, keep
        /// their default of zero or null.
        /// </summary>
        public PlayerFullInfo()
        {
            mCid = (uint)Gameplay.ConstantTable.GetInt(10932);
            FullCid = (uint)Gameplay.ConstantTable.GetInt(10936);
            mCName = string.Empty;
            mLevel = (byte)Gameplay.ConstantTable.GetInt(10940);
            mVLevel = (byte)Gameplay.ConstantTable.GetInt(10944);
            mHead = null;
            mFrame = null;
            Power = (uint)Gameplay.ConstantTable.GetInt(10948);
            mAttack = (uint)Gameplay.ConstantTable.GetInt(10952);
            mDefen = (uint)Gameplay.ConstantTable.GetInt(10956);
            // Loop start and step come from the constant table; new array slots are already null.
            for (int i = Gameplay.ConstantTable.GetInt(10960); i < equipItems.Length; i += Gameplay.ConstantTable.GetInt(10964))
            {
                equipItems[i] = null;
            }
            mMoodMsg = string.Empty;
            mOutUnlockMain = (uint)Gameplay.ConstantTable.GetInt(10968);
            mOutUnlockElite = (uint)Gameplay.ConstantTable.GetInt(10972);
            mOutStarAll = (uint)Gameplay.ConstantTable.GetInt(10976);
            mOutScoreNoend1 = (uint)Gameplay.ConstantTable.GetInt(10980);
            mOutScoreNoend2 = (uint)Gameplay.ConstantTable.GetInt(10984);
            mOutScoreNoend3 = (uint)Gameplay.ConstantTable.GetInt(10988);
            mRankPowerEx = (uint)Gameplay.ConstantTable.GetInt(10992);
            mRankArena = (uint)Gameplay.ConstantTable.GetInt(10996);
        }

/// <summary>
/// Returns null for positions at or below one bound, at or above another, or inside a
/// constant-table range, and also for an empty slot.
/// </summary>
public Gameplay.EquipItem GetItemByPos(EEquipPos pos)
            {
                if ((int)pos <= Gameplay.ConstantTable.GetInt(10848) || (int)pos >= Gameplay.ConstantTable.GetInt(10852)
                    || ((int)pos >= Gameplay.ConstantTable.GetInt(10856) && (int)pos < Gameplay.ConstantTable.GetInt(10860)))
                {
                    return null;
                    
                }

                Gameplay.EquipItem tmpItem=equipItems[(int)pos];
                if (tmpItem == null)
                    return null;

                return tmpItem;
            }



        /// <summary>
        /// Each position in the constant-table range goes through GetItemByPos, so rejected or
        /// empty slots add nothing; the largest attack power wins over the constant-table starting
        /// value.
        /// </summary>
        public uint GetMaxAttackPower()
        {
            uint outVal = (uint)Gameplay.ConstantTable.GetInt(10864);
            for (EEquipPos _pos = (EEquipPos)Gameplay.ConstantTable.GetInt(10868); (int)_pos <= Gameplay.ConstantTable.GetInt(10876); _pos += Gameplay.ConstantTable.GetInt(10872))
            {
                Gameplay.EquipItem tmpI = GetItemByPos(_pos);
                if (tmpI != null)
                {
                    if (tmpI.GetAttackPower() > outVal)
                    {
                        outVal = tmpI.GetAttackPower();
                    }
                }

            }

            return outVal;
        } 

        /// <summary>
        /// Same walk as GetMaxAttackPower but sums every found item's attack power onto a
        /// constant-table starting value.
        /// </summary>
        public uint GetAllAttackPower()
        {
            uint outVal = (uint)Gameplay.ConstantTable.GetInt(10880);
            for (EEquipPos _pos = (EEquipPos)Gameplay.ConstantTable.GetInt(10884); (int)_pos <= Gameplay.ConstantTable.GetInt(10892); _pos += Gameplay.ConstantTable.GetInt(10888))
            {
                Gameplay.EquipItem tmpI = GetItemByPos(_pos);
                if (tmpI != null)
                {
                    outVal += tmpI.GetAttackPower();
                }

            }

            return outVal;
        }

        /// <summary>
        /// Reads one slot picked by a constant-table position and falls back to a constant-table
        /// value when that slot is rejected or empty.
        /// </summary>
        public uint GetDefencePower()
        {
            Gameplay.EquipItem defenctivP = GetItemByPos((EEquipPos)Gameplay.ConstantTable.GetInt(10896));
            if(defenctivP!=null)
            {
                return defenctivP.GetDefencePower();
            }
            else
            { 
                return (uint)Gameplay.ConstantTable.GetInt(10900);
            }
            

        }

        /// <summary>
        /// Sums attack power only, with its own constant-table bounds, over the slots GetItemByPos
        /// accepts.
        /// </summary>
        public uint GetAllPower()
        {
            uint outVal = (uint)Gameplay.ConstantTable.GetInt(10904);
            for (EEquipPos _pos = (EEquipPos)Gameplay.ConstantTable.GetInt(10908); (int)_pos <= Gameplay.ConstantTable.GetInt(10916); _pos += Gameplay.ConstantTable.GetInt(10912))
            {
                Gameplay.EquipItem tmpI = GetItemByPos(_pos);
                if (tmpI != null)
                {
                    outVal += tmpI.GetAttackPower();
                }

            }

            return outVal;
        }

        /// <summary>
        /// Checks only the outer bounds, so it can return a slot inside the gap that GetItemByPos
        /// hides.
        /// </summary>
        public Gameplay.EquipItem GetEquipItemByPos(EEquipPos pos)
        {
            if ((int)pos < Gameplay.ConstantTable.GetInt(10924) || (int)pos >= Gameplay.ConstantTable.GetInt(10920))
            {
                return null;

            }
            return equipItems[(int)pos];
        }
    }
}
