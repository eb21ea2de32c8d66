/*
 * Loads the "ItemEquip" table into a dictionary of ItemEquipData keyed by ItemEquipId, and answers
 * lookups by item type, star and hole from it. The first read of Instance builds the shared object
 * and runs load, so later calls all share that one dictionary. An object made with the public
 * constructor stays empty, because only Instance calls the private load. Each Get method scans
 * every row linearly and uses the first row whose fields match, returning 0, None or null when
 * none does. The full-power helpers pass the configured maximum star and level into GetPower and
 * add up the results per hole.
 */
using System;
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class ItemEquipCsv
    {
        /// <summary>
        /// Shared object, null until the first read of Instance creates it.
        /// </summary>
        static private ItemEquipCsv mInstance;

        /// <summary>
        /// Rows keyed by ItemEquipId. Only load fills it, and every lookup below reads it.
        /// </summary>
        private Dictionary<uint, ItemEquipData> mDic = new Dictionary<uint, ItemEquipData>();

        static public ItemEquipCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ItemEquipCsv();

                    // mInstance is assigned before load runs. If load throws, later reads find it
                    // non-null and return the partly filled dictionary without trying again.
                    mInstance.load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries added or removed through it change
        /// what every Get method sees.
        /// </summary>
        public Dictionary<uint, ItemEquipData> DataById
        {
            get { return mDic; }
        }

        /// <summary>
        /// Leaves mDic empty, since only the Instance getter calls load.
        /// </summary>
        public ItemEquipCsv()
        {
        }

        /// <summary>
        /// Reads each record of the ItemEquip table in turn and adds one ItemEquipData per record.
        /// An exception partway through leaves only the rows read before it.
        /// </summary>
        private void load()
        {
            CSVTable CsvTable = CSVTableBundle.Load("ItemEquip");

            foreach (CSVTable.RowData csvRow in CsvTable.Records)
            {
                ItemEquipData objData = new ItemEquipData();

                objData.ItemEquipId = CastUtil.ParseUint(csvRow["ItemEquipId"], 0);

                objData.ItemTypeId = CastUtil.ParseUint(csvRow["ItemTypeId"], 0);

                // Star is the only numeric column given 1 rather than 0 as CastUtil's second
                // argument.
                objData.Star = CastUtil.ParseByte(csvRow["Star"], 1);

                objData.Hole = CastUtil.ParseByte(csvRow["Hole"], 0);

                objData.ComponentType = CastUtil.ParseUint(csvRow["ComponentType"], 0);

                // The parsed uint is cast straight to EEquipHoleEffect. A number with no named
                // member keeps its value, because C# enum casts do not check it.
                objData.HoleEffect = (EEquipHoleEffect)CastUtil.ParseUint(csvRow["HoleEffect"], 0);

                objData.RangeUI = CastUtil.ParseFloat(csvRow["RangeUI"], 0);

                objData.BulletUI = CastUtil.ParseFloat(csvRow["BulletUI"], 0);

                objData.SpeedUI = CastUtil.ParseFloat(csvRow["SpeedUI"], 0);

                objData.BasePower = CastUtil.ParseFloat(csvRow["BasePower"], 0);

                objData.PowerDelta = CastUtil.ParseFloat(csvRow["PowerDelta"], 0);

                objData.SlotIcon = csvRow["SlotIcon"];

                objData.PumpAm = CastUtil.ParseFloat(csvRow["PumpAm"], 0);

                // Column names carry the enum's integer value as a suffix, so i = 2 reads
                // PropertyBase2 and PropertyDelta2 into slot 2. The loop stops before EPT_Max.
                for (int i = (int)EPropertyType.EPT_Min; i < (int)EPropertyType.EPT_Max; ++i)
                {
                    objData.PropertyBase[i] = CastUtil.ParseFloat(csvRow["PropertyBase" + i], 0);

                    objData.PropertyDelta[i] = CastUtil.ParseFloat(csvRow["PropertyDelta" + i], 0);
                }

                objData.Info = csvRow["Info"];

                objData.MaxBulletCoef1 = CastUtil.ParseUint(csvRow["MaxBulletCoef1"], 0);

                objData.MaxBulletCoef2 = CastUtil.ParseUint(csvRow["MaxBulletCoef2"], 0);

                // The six slots from Base through ShotgunPump read no column, so they are 0 for
                // every row whatever the table holds.
                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Base] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Base] = 0;

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.MoveFire] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.MoveFire] = 0;

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Jump] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Jump] = 0;

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.SniperMark] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.SniperMark] = 0;

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.ShotgunMark] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.ShotgunMark] = 0;

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.ShotgunPump] = 0;
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.ShotgunPump] = 0;

                // From here the column suffix is a running number, not the slot index. Columns 0
                // to 12 fill the slots from Move3_0 through Jump4_6 in this order, so
                // AccuracyPropertyBase0 lands in the Move3_0 slot. A new column is read only if a
                // line for it is added here.
                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Move3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 0], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Move3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 0], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Punch3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 1], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Punch3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 1], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Punch3_5] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 2], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Punch3_5] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 2], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Jump3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 3], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Jump3_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 3], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Move3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 4], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Move3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 4], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Punch3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 5], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Punch3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 5], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Jump3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 6], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Jump3_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 6], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Move4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 7], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Move4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 7], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Punch4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 8], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Punch4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 8], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Jump4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 9], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Jump4_0] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 9], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Move4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 10], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Move4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 10], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Punch4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 11], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Punch4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 11], 0);

                objData.AccuracyPropertyBase[(int)EEquipAccuracy.Jump4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyBase" + 12], 0);
                objData.AccuracyPropertyDelta[(int)EEquipAccuracy.Jump4_6] = CastUtil.ParseFloat(csvRow["AccuracyPropertyDelta" + 12], 0);

                // Recoil columns 0 to 22 map in order onto the slots from Sprint through
                // MoveStarting4_6, one Base and one Delta column per slot. Every recoil slot reads
                // a column, unlike accuracy.
                objData.RecoilPropertyBase[(int)EEquipRecoil.Sprint] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 0], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Sprint] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 0], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Zoom] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 1], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Zoom] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 1], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.FreqDown] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 2], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.FreqDown] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 2], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Stand3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 3], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Stand3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 3], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Jump3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 4], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Jump3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 4], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Touch3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 5], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Touch3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 5], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Move3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 6], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Move3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 6], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.MoveStarting3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 7], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.MoveStarting3_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 7], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Stand3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 8], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Stand3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 8], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Jump3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 9], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Jump3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 9], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Touch3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 10], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Touch3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 10], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Move3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 11], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Move3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 11], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.MoveStarting3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 12], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.MoveStarting3_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 12], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Stand4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 13], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Stand4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 13], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Jump4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 14], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Jump4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 14], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Touch4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 15], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Touch4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 15], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Move4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 16], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Move4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 16], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.MoveStarting4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 17], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.MoveStarting4_0] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 17], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Stand4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 18], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Stand4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 18], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Jump4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 19], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Jump4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 19], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Touch4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 20], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Touch4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 20], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.Move4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 21], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.Move4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 21], 0);

                objData.RecoilPropertyBase[(int)EEquipRecoil.MoveStarting4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyBase" + 22], 0);
                objData.RecoilPropertyDelta[(int)EEquipRecoil.MoveStarting4_6] = CastUtil.ParseFloat(csvRow["RecoilPropertyDelta" + 22], 0);

                // PvpBaseValue is the only column parsed as a signed int.
                objData.PvpBaseValue = CastUtil.ParseInt(csvRow["PvpBaseValue"], 0);

                // Add throws ArgumentException on a repeated ItemEquipId, which ends load with
                // only the earlier rows stored.
                mDic.Add(objData.ItemEquipId, objData);
            }
        }

        /// <summary>
        /// Returns the HoleEffect of the first row matching type, star and hole, or None when no
        /// row matches. The byte Star is widened for the comparison, so a star above 255 never
        /// matches.
        /// </summary>
        public EEquipHoleEffect GetHoleEffect(uint itemTypeId, uint star, uint hole)
        {
            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == itemTypeId)
                {
                    if (equipData.Star == star)
                    {
                        if (equipData.Hole == hole)
                        {
                            return equipData.HoleEffect;
                        }
                    }
                }
            }

            return EEquipHoleEffect.None;
        }

        /// <summary>
        /// Ignores Hole. When several rows share one type and star, the row returned depends on
        /// dictionary enumeration order. The three-argument overload below also matches Hole.
        /// Returns null rather than throwing when no row has that type and star.
        /// </summary>
        public ItemEquipData GetEquipData(uint _itemTypeId, uint _star)
        {
            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == _itemTypeId)
                {
                    if (equipData.Star == _star)
                    {
                        return equipData;
                    }
                }
            } 
            return null;
        }

        /// <summary>
        /// Power grows linearly with level from the matched row as level * PowerDelta + BasePower.
        /// For example, level 3, PowerDelta 2.5 and BasePower 10 give 17.5.
        /// </summary>
        public float GetPower(uint itemTypeId, uint star, uint level, uint hole)
        {
            // Stays 0 when no row matches, which a caller cannot tell apart from a row whose
            // formula yields 0.
            float power = 0;

            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == itemTypeId)
                {
                    if (equipData.Star == star)
                    {
                        if (equipData.Hole == hole)
                        {
                            power = level * equipData.PowerDelta + equipData.BasePower;
                            // Stops at the first match, so later rows with the same type, star and
                            // hole are never read.
                            break;
                        }
                    }
                }
            }

            return power;
        }

        /// <summary>
        /// Returns PowerDelta alone, the step GetPower adds for each level. In the GetPower example
        /// that is 2.5.
        /// </summary>
        public float GetPowerUp(uint itemTypeId, uint star, uint level, uint hole)
        {
            float powerUp = 0;
            
            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == itemTypeId)
                {
                    if (equipData.Star == star)
                    {
                        if (equipData.Hole == hole)
                        {
                            powerUp = equipData.PowerDelta;
                            break;
                        }
                    }
                }
            }

            return powerUp;
        }

        /// <summary>
        /// Applies the GetPower formula to one property slot: level * PropertyDelta[propertyId] +
        /// PropertyBase[propertyId].
        /// </summary>
        public float GetProperty(int propertyId, uint itemTypeId, uint star, uint level, uint hole)
        {
            float property = 0;

            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == itemTypeId)
                {
                    if (equipData.Star == star)
                    {
                        if (equipData.Hole == hole)
                        {
                            // propertyId indexes the arrays directly. An index outside them throws
                            // IndexOutOfRangeException, but only for a matched row, since a miss
                            // returns 0 before any indexing.
                            property = level * equipData.PropertyDelta[propertyId] + equipData.PropertyBase[propertyId];
                            break;
                        }
                    }
                }
            }

             return property;
        }

        /// <summary>
        /// Per-level step for one property, as GetPowerUp gives for power. Returns 0 when no row
        /// matches type, star and hole.
        /// </summary>
        public float GetHolePropertyUp(int propertyId, uint itemTypeId, uint star, uint level, uint hole)
        {
            float property = 0;

            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == itemTypeId)
                {
                    if (equipData.Star == star)
                    {
                        if (equipData.Hole == hole)
                        {
                            property = equipData.PropertyDelta[propertyId];
                            break;
                        }
                    }
                }
            }

            return property;
        }

        /// <summary>
        /// Needs a matching row. When the three-argument GetEquipData returns null, reading
        /// SlotIcon throws NullReferenceException.
        /// </summary>
        public String GetHoleIcon(uint _itemTypeId, uint _star, uint _hole)
        {
            return GetEquipData(_itemTypeId, _star, _hole).SlotIcon;
        }

        /// <summary>
        /// Same scan as the two-argument overload, but Hole must also match, so each hole of a type
        /// and star selects its own row. Returns null when none does.
        /// </summary>
        public ItemEquipData GetEquipData(uint _itemTypeId, uint _star, uint _hole)
        {
            foreach (var equipData in mDic.Values)
            {
                if (equipData.ItemTypeId == _itemTypeId)
                {
                    if (equipData.Star == _star)
                    {
                        if (equipData.Hole == _hole)
                        {
                            return equipData;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds GetPerHoleFullPower for holes from minHoleCount up to but not including
        /// maxHoleCount. With bounds 0 and 3, holes 0, 1 and 2 are added. A hole with no row adds
        /// 0.
        /// </summary>
        public float GetFullPower(ShopItemData item)
        {
            float power = 0;
            for (int i = CommonEquipData.minHoleCount; i < CommonEquipData.maxHoleCount; ++i)
            {
                power += this.GetPerHoleFullPower(item, i);
            }

            return power;
        }

        /// <summary>
        /// The power of one hole of an equipment type at the configured maximum star and level.
        /// </summary>
        public float GetFullPowerByHole(uint itemTypeId, int hole)
        {
            // hole is cast to uint unchecked, so a negative hole wraps to a large value that no
            // byte Hole equals, and GetPower returns 0.
            return this.GetPower(itemTypeId, CommonEquipData.maxStarCount, CommonEquipData.maxLevelCount, (uint)hole);
        }

        /// <summary>
        /// Per-hole term of GetFullPower. The item's ItemULid becomes a type id through
        /// ItemTypeUtil.ItemULidToTypeId, then is looked up at the maximum star and level, as in
        /// GetFullPowerByHole.
        /// </summary>
        public float GetPerHoleFullPower(ShopItemData item, int i)
        {
            return this.GetPower(ItemTypeUtil.ItemULidToTypeId(item.ItemULid), CommonEquipData.maxStarCount, CommonEquipData.maxLevelCount, (uint)i);
        }
    }
}
