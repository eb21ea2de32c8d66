using System;
using System.Collections.Generic;
using CSVData;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// An item the character owns, or a template of one for display. Its ULid is the item table id
    /// times ten plus star times three plus level (ItemTypeUtil), so the table row and the star come
    /// from it. The server keeps the count, the slot it is worn in, the experience, the extra stars,
    /// the component hole levels and the expiry time.
    /// </summary>
    public class EquipItem : IEndlessDataProvider
    {
        /// <summary>
        /// One property line of a component hole: its name, its value as text and as a number.
        /// </summary>
        public class Property
        {
            public string name;
            public string value;
            public float Number;

            public Property(string name, float number)
            {
                this.name = name;
                this.Number = number;
                this.value = number.ToString();
            }
        }

        /// <summary>
        /// One material a component hole needs to level up: its item, icon, and how many the
        /// player has and needs.
        /// </summary>
        public class HoleNeedMaterailData
        {
            public uint ItemTypeId;
            public string Icon;
            public uint CurNumber;
            public uint NeedNumber;
        }

        /// <summary>
        /// A parameter of the item's table row.
        /// </summary>
        public struct ItemParam
        {
            public float value;
        }

        private uint mUlid;
        private uint mCount = 1;
        private byte mEquipPos;
        private uint mExp;
        private byte mStarAdd;
        private byte[] mHoleLevels = new byte[(int)EEquipHole.E_EquipHole_Limit];
        private int mDeadTime;
        private uint mLevel = 1;
        private ItemBaseData mItemBase;

        /// <summary>
        /// Set for an item received after the full player info, until the player has seen it.
        /// </summary>
        public bool newItem;

        /// <summary>
        /// Position of the item in the bag, as the server lists it.
        /// </summary>
        public int BagPos;

        /// <summary>
        /// An empty item (ULid 0), until a window is given the one to show.
        /// </summary>
        public EquipItem()
        {
        }

        public EquipItem(uint ulid)
        {
            mUlid = ulid;
        }

        public EquipItem(SPlayerInfoEquipNode node)
        {
            mUlid = node.mULid;
            Update(node);
        }

        public EquipItem(SPlayerItemNode node)
        {
            mUlid = node.mULid;
            mCount = node.mCount;
            mEquipPos = node.mEquipPos;
        }

        /// <summary>
        /// Takes the server's state of an equipment: slot, experience, extra stars, holes and expiry.
        /// </summary>
        public void Update(SPlayerInfoEquipNode node)
        {
            mDeadTime = node.mDeadTime;
            mEquipPos = node.mEquipPos;
            mCount = node.mPieceLeft > 0 ? node.mPieceLeft : (uint)1;
            mStarAdd = node.mStarAdd;
            if (node.mHole != null)
            {
                for (int i = 0; i < mHoleLevels.Length && i < node.mHole.Length; i++)
                {
                    mHoleLevels[i] = node.mHole[i];
                }
            }
            SetExp(node.mExp);
        }

        /// <summary>
        /// Sets the experience; the item level follows from the level table.
        /// </summary>
        public void SetExp(uint exp)
        {
            mExp = exp;
            mLevel = ItemLevelExp.Instance.GetItemLevelByExp(exp);
        }

        public void SetCount(uint count)
        {
            mCount = count;
        }

        public void SetEquipPos(byte pos)
        {
            mEquipPos = pos;
        }

        // ---- identity ----

        public uint Ulid { get { return mUlid; } }
        public uint ULID { get { return mUlid; } }
        public uint TheId { get { return mUlid; } }
        public uint Uniqueid { get { return mUlid; } }
        public uint equipId { get { return mUlid; } }
        public uint XMLID { get { return mUlid; } }
        public uint itemIndex { get { return mUlid; } }
        public uint BizType { get { return mUlid; } }

        /// <summary>
        /// The item table id.
        /// </summary>
        public uint ItemTypeId { get { return ItemTypeUtil.ItemULidToTypeId(mUlid); } }
        public uint itemTypeId { get { return ItemTypeId; } }
        public uint TypeId { get { return ItemTypeId; } }
        public uint TypeID { get { return ItemTypeId; } }
        public uint itemId { get { return ItemTypeId; } }
        public uint type { get { return ItemTypeId; } }

        /// <summary>
        /// The row of the item table; the other names read the same row. A window may give the
        /// item the row to show instead.
        /// </summary>
        public ItemBaseData ItemBase
        {
            get { return mItemBase ?? ItemBaseCsv.Instance.GetItemData(ItemTypeId); }
            set { mItemBase = value; }
        }
        public ItemBaseData BaseData { get { return ItemBase; } }
        public ItemBaseData mCfg { get { return ItemBase; } }
        public ItemBaseData equip { get { return ItemBase; } }
        public ItemBaseData equipItem { get { return ItemBase; } }
        public ItemBaseData itemData { get { return ItemBase; } }
        public ItemBaseData ItemXmlData { get { return ItemBase; } }
        public ItemBaseData ItemInsp { get { return ItemBase; } }

        // ---- count, slot, time ----

        public uint Count { get { return mCount; } }
        public uint StackCount { get { return mCount; } }
        public uint ItemCount { get { return mCount; } set { mCount = value; } }
        public SecureUInt TheNum { get { return SecureUInt.FromValue(mCount); } set { mCount = SecureUInt.ToValue(value); } }
        public uint equipSoulNum { get { return mCount; } }
        public SecureUInt itemValue { get { return TheNum; } }

        public uint EquipPos { get { return mEquipPos; } set { mEquipPos = (byte)value; } }
        public uint equipPos { get { return mEquipPos; } }
        public uint ItemBagIndex { get { return (uint)BagPos; } }

        /// <summary>
        /// Non-zero while the item is worn.
        /// </summary>
        public uint GetIsEquip { get { return mEquipPos; } }

        /// <summary>
        /// Server time at which a time-limited item expires; 0 for an item that does not expire.
        /// </summary>
        public int DeadTime { get { return mDeadTime; } }
        public int TimeType { get { return mDeadTime; } }
        public int limitTime { get { return mDeadTime == 0 ? 0 : mDeadTime - (int)DateTimeUtil.GetServerUnixTimeNow(); } }

        /// <summary>
        /// Time left before the item expires, as the reset timer words it.
        /// </summary>
        public string GetTime()
        {
            return GameContext.GetResetTimer().GetItemCD(this);
        }

        /// <summary>
        /// The item itself, as the lists that show items (EquipInfoBox, ChooseEquipItem) take it.
        /// </summary>
        public object GetData()
        {
            return this;
        }

        public bool IsNewItem()
        {
            return newItem;
        }

        // ---- star, level, experience ----

        /// <summary>
        /// Quality of the item: the grade of its table row.
        /// </summary>
        public SecureUInt itemQuality { get { return SecureUInt.FromValue(ItemBase.grade); } }

        public uint Star { get { return ItemTypeUtil.GetStarByItemULid(mUlid); } }
        public uint StarLevel { get { return Star; } }
        public uint GetStar() { return Star; }
        public uint GetStarLevel() { return Star; }
        public uint GetMercenaryStar() { return Star; }

        public SecureUInt StarAddLvl { get { return SecureUInt.FromValue(mStarAdd); } }

        /// <summary>
        /// The experience: an equipment's own; a stack of EXP cards (a material) has none of its own, and
        /// each card gives its table row's Param1, as the server feeds it.
        /// </summary>
        public uint Exp { get { return ItemBase != null && ItemBase.classId == (uint)ClassId.Metarial ? (uint)ItemBase.Param1 : mExp; } }

        /// <summary>
        /// Item level from the experience; a copy made for display may carry another level.
        /// </summary>
        public uint GetLv() { return mLevel; }
        public uint GetItemLevel() { return GetLv(); }
        public uint EquipLevel() { return GetLv(); }
        public uint GetStrenLevel() { return GetLv(); }
        public uint GetJunQiLevel() { return GetLv(); }
        public uint enhanceLv { get { return GetLv(); } }
        public uint GetStrenthen() { return GetLv(); }
        public uint GetLevyItemSlotLevel() { return GetLv(); }
        public uint GetRankVal() { return Star; }

        public SecureUInt Level { get { return SecureUInt.FromValue(GetLv()); } }
        public SecureUInt itemLevel { get { return Level; } }
        public SecureUInt ItemLevel { get { return Level; } set { mLevel = SecureUInt.ToValue(value); } }
        public SecureUInt EnhanceNum { get { return Level; } }

        /// <summary>
        /// Highest level of the item: the item table's maximum.
        /// </summary>
        public uint EquipMaxLevel()
        {
            return ItemBase != null ? ItemBase.maxLevel : mLevel;
        }

        /// <summary>
        /// Experience needed to reach the item's maximum level.
        /// </summary>
        public uint MaxExp { get { return ItemLevelExp.Instance.GetItemExpByLevel(EquipMaxLevel()); } }

        /// <summary>
        /// Share of the way from the current level to the next one, from 0 to 1.
        /// </summary>
        public float ExpProportion { get { return GetExpProportion(mExp, mLevel); } }

        public float GetExpProportion(uint exp, uint level)
        {
            uint from = ItemLevelExp.Instance.GetItemExpByLevel(level);
            uint to = ItemLevelExp.Instance.GetItemExpByLevel(level + 1);
            if (to <= from)
            {
                return 1f;
            }
            return Mathf.Clamp01((float)(exp - from) / (to - from));
        }

        /// <summary>
        /// "gained/needed" experience within the current level.
        /// </summary>
        public string GetPercentExpLabel()
        {
            return GetPercentExpLabel(mExp, mLevel);
        }

        public string GetPercentExpLabel(uint exp, uint level)
        {
            uint from = ItemLevelExp.Instance.GetItemExpByLevel(level);
            uint to = ItemLevelExp.Instance.GetItemExpByLevel(level + 1);
            return (exp - from) + "/" + (to - from);
        }

        /// <summary>
        /// Coins the item is worth when used up as material: the level table's cost of its level.
        /// </summary>
        public uint ItemMoneyValue { get { return ItemLevelExp.Instance.GetUnitMaterialCostByLevel(mLevel); } }

        /// <summary>
        /// A time-limited item is locked: the enhance windows refuse to level it up (a worn one,
        /// which the hall's level-up button opens, is not locked).
        /// </summary>
        public bool IsMaskedForSale { get { return mDeadTime != 0; } }

        /// <summary>
        /// True while the item can still be levelled up.
        /// </summary>
        public bool IsEnhanceTip()
        {
            return mLevel < EquipMaxLevel();
        }

        /// <summary>
        /// True for a piece that belongs to a suit (the item table's IsSuit is set).
        /// </summary>
        public bool Suit { get { return ItemBase.IsSuit != 0; } }

        // ---- quality colours ----

        /// <summary>
        /// Quality of the item, the grade of its table row: 1 white, 2 blue, 3 purple, 4 gold,
        /// 5 orange.
        /// </summary>
        public uint GetCurrentQuality() { return SecureUInt.GetValue(itemQuality); }
        public uint ColorLevel { get { return GetCurrentQuality(); } }

        /// <summary>
        /// The frame sprite of a quality or star colour: "ItemQuality_" and the number.
        /// </summary>
        public string GetQualityIconByIndex(int index) { return "ItemQuality_" + index; }
        public string GetItemColorBgByColor(int color) { return GetQualityIconByIndex(color); }
        public string GetStarColorSprite(int star) { return GetQualityIconByIndex(star); }
        public string GetQualityColor() { return GetQualityIconByIndex((int)GetCurrentQuality()); }

        /// <summary>
        /// The sprite of a strengthening level's colour: "StrenLevel_" and the level.
        /// </summary>
        public string GetStrenLevelName(int level) { return "StrenLevel_" + level; }

        /// <summary>
        /// The colour of the item's quality; any other quality shows white.
        /// </summary>
        public Color GetColor()
        {
            switch (GetCurrentQuality())
            {
                case 2: return new Color32(74, 160, 255, 255);
                case 3: return new Color32(186, 92, 255, 255);
                case 4: return new Color32(255, 221, 0, 255);
                case 5: return new Color32(255, 122, 0, 255);
                default: return new Color32(255, 255, 255, 255);
            }
        }

        public Color TransferWordGetColor() { return GetColor(); }

        // ---- component holes ----

        public byte[] HoleLevels { get { return mHoleLevels; } }

        /// <summary>
        /// Level of a component hole; holes are numbered from 1.
        /// </summary>
        public uint GetHoleLevel(uint hole)
        {
            if (hole < 1 || hole > mHoleLevels.Length)
            {
                return 0;
            }
            return mHoleLevels[hole - 1];
        }

        public uint GetComponentLevel(uint hole)
        {
            return GetHoleLevel(hole);
        }

        /// <summary>
        /// The property lines a hole gives at its current level.
        /// </summary>
        public List<Property> GetHolePropertyList(uint hole)
        {
            return HoleProperties(hole, GetHoleLevel(hole));
        }

        /// <summary>
        /// The property lines a hole would give one level up.
        /// </summary>
        public List<Property> GetHolePropertyList_After(uint hole)
        {
            return HoleProperties(hole, GetHoleLevel(hole) + 1);
        }

        private List<Property> HoleProperties(uint hole, uint level)
        {
            List<Property> list = new List<Property>();
            for (int i = (int)EPropertyType.EPT_Min; i < (int)EPropertyType.EPT_Max; ++i)
            {
                float value = ItemEquipCsv.Instance.GetProperty(i, ItemTypeId, Star, level, hole);
                if (value != 0)
                {
                    list.Add(new Property(((EPropertyType)i).ToString(), value));
                }
            }
            return list;
        }

        // ---- power and properties ----

        /// <summary>
        /// A property of the item: the base row at its level plus what each component hole adds.
        /// </summary>
        public float GetProperty(EPropertyType property)
        {
            float value = ItemEquipCsv.Instance.GetProperty((int)property, ItemTypeId, Star, mLevel, 0);
            for (uint hole = 1; hole <= mHoleLevels.Length; hole++)
            {
                if (mHoleLevels[hole - 1] > 0)
                {
                    value += ItemEquipCsv.Instance.GetProperty((int)property, ItemTypeId, Star, mHoleLevels[hole - 1], hole);
                }
            }
            return value;
        }

        public float GetDamage() { return GetProperty(EPropertyType.E_DamageFactor); }
        public float GetCriticalHitRate() { return GetProperty(EPropertyType.E_CriticalHitRate); }
        public float GetCartridgeCapacity() { return GetProperty(EPropertyType.E_BulletCount); }
        public float GetLoadDuration() { return GetProperty(EPropertyType.E_ReloadTime); }
        public float GetRefillRate() { return GetProperty(EPropertyType.E_RefillRate); }
        public float GetShotDamage() { return GetProperty(EPropertyType.E_Melee_DamageFactor); }
        public float GetShotCriticalHitRate() { return GetProperty(EPropertyType.E_Melee_CriticalHitRate); }
        public float GetShotRange() { return GetProperty(EPropertyType.E_Melee_Range); }
        public float GetShotSpreadScope() { return GetProperty(EPropertyType.E_Melee_FireWidth); }

        /// <summary>
        /// Combat power of the item: the base row's power at its level plus each hole's power.
        /// </summary>
        public uint GetCombatPower()
        {
            float power = ItemEquipCsv.Instance.GetPower(ItemTypeId, Star, mLevel, 0);
            for (uint hole = 1; hole <= mHoleLevels.Length; hole++)
            {
                if (mHoleLevels[hole - 1] > 0)
                {
                    power += ItemEquipCsv.Instance.GetPower(ItemTypeId, Star, mHoleLevels[hole - 1], hole);
                }
            }
            return (uint)power;
        }

        public uint GetPower() { return GetCombatPower(); }
        public uint GetCombat() { return GetCombatPower(); }
        public uint EquipPower() { return GetCombatPower(); }
        public uint GetScore() { return GetCombatPower(); }
        public uint GetAttackPower() { return GetCombatPower(); }
        public uint GetDefencePower() { return GetCombatPower(); }

        // ---- gun, melee and armour stats ----

        public float GetShootInterval() { return GetProperty(EPropertyType.E_ShootInterval); }
        public float GetShotShootInterval() { return GetProperty(EPropertyType.E_Melee_ShootInterval); }

        /// <summary>
        /// Rounds per minute: sixty seconds over the shoot interval.
        /// </summary>
        public float GetFireRate() { return 60f / GetShootInterval(); }

        /// <summary>
        /// Spread of the shots; the accuracy bars show less spread as more accuracy.
        /// </summary>
        public float GetVertical() { return GetProperty(EPropertyType.E_Spread); }
        public float GetPenetration() { return GetProperty(EPropertyType.E_Penetration); }
        public float GetRec() { return GetProperty(EPropertyType.E_Recoil); }
        public float GetRoc() { return GetProperty(EPropertyType.E_RecoilRecovery); }
        public float GetMinShockDistance() { return GetProperty(EPropertyType.E_MinShockDistance); }

        /// <summary>
        /// Life of an armour, the base of the wearer's maximum HP.
        /// </summary>
        public float GetBaseProperty() { return GetProperty(EPropertyType.E_MaxHp); }
        public float GetArmorProperty() { return GetProperty(EPropertyType.E_Armor); }
        public float GetAddSpeedExtent() { return GetProperty(EPropertyType.E_AddSpeed); }
        public float GetAddReloadSpeedExtent() { return GetProperty(EPropertyType.E_AddReloadSpeed); }
        public float GetAddPropPropertyExtent() { return GetProperty(EPropertyType.E_AddPropProperty); }
        public float GetAddPropCoolDownExtent() { return GetProperty(EPropertyType.E_AddPropCoolDown); }

        /// <summary>
        /// Durability of a mecha, in thousandths of its HP.
        /// </summary>
        public float GetDurability() { return GetProperty(EPropertyType.E_Durability); }

        // The names the weapon panels use for the same stats.
        public float GetBulletHurt() { return GetDamage(); }
        public float GetPowerRate() { return GetDamage(); }
        public float GetSkill1() { return GetDamage(); }
        public float GetRate() { return GetFireRate(); }
        public float GetRateRate() { return GetFireRate(); }
        public float RPM() { return GetFireRate(); }
        public float GetRpmRate() { return GetFireRate(); }
        public float GetSkill2() { return GetFireRate(); }
        public float GetMrc() { return GetVertical(); }
        public float GetMrcRate() { return GetVertical(); }
        public float GetSkill3() { return GetVertical(); }
        public float GetLucky() { return GetCriticalHitRate(); }
        public float GetLuckyRate() { return GetCriticalHitRate(); }
        public float GetCriticalRate() { return GetCriticalHitRate(); }
        public float GetSkill4() { return GetCriticalHitRate(); }
        public float GetVcp() { return GetPenetration(); }
        public float GetPenetrationRange() { return GetPenetration(); }
        public float GetSkill5() { return GetPenetration(); }
        public float GetRCT() { return GetLoadDuration(); }
        public float GetSkill6() { return GetLoadDuration(); }
        public float GetTBC() { return GetCartridgeCapacity(); }
        public float GetClipCount() { return GetCartridgeCapacity(); }
        public float GetSkill7() { return GetCartridgeCapacity(); }
        public float GetReloadBulle() { return GetRefillRate(); }
        public float GetRecRate() { return GetRec(); }
        public float GetRocRate() { return GetRoc(); }
        public float GetSkill8() { return GetRoc(); }

        // The names the armour and mercenary panels and the mercenaries use: life, armour,
        // critical hit, reload, speed, prop power and prop cool-down, as a pawn wears them.
        public float calcMaxHp() { return GetBaseProperty(); }
        public float GetJunQiMaxLife() { return GetBaseProperty(); }
        public float Hp() { return GetBaseProperty(); }
        public float HpInfo() { return GetBaseProperty(); }
        public float calcArmor() { return GetArmorProperty(); }
        public float Armor() { return GetArmorProperty(); }
        public float ArmorInfo() { return GetArmorProperty(); }
        public float calcCritHitRate() { return GetCriticalHitRate(); }
        public float ImpactResistance() { return GetCriticalHitRate(); }
        public float ImpactResistanceInfo() { return GetCriticalHitRate(); }
        public float ComplexityResistance() { return GetAddReloadSpeedExtent(); }
        public float ComplexityResistanceInfo() { return GetAddReloadSpeedExtent(); }
        public float Mobility() { return GetAddSpeedExtent(); }
        public float MobilityInfo() { return GetAddSpeedExtent(); }
        public float AttackValue() { return GetAddPropPropertyExtent(); }
        public float AttackValueInfo() { return GetAddPropPropertyExtent(); }
        public float CoolDownTime() { return GetAddPropCoolDownExtent(); }
        public float CoolDownTimeInfo() { return GetAddPropCoolDownExtent(); }
        public uint Power() { return GetCombatPower(); }

        /// <summary>
        /// The first parameter of the item's table row, as an advance-star item adds it to a factor.
        /// </summary>
        public ItemParam param1 { get { return new ItemParam { value = ItemBase.Param1 }; } }

        /// <summary>
        /// The effect of an armour at the item's level, or null when the armour has none.
        /// </summary>
        public ArmorEffectData GetArmorEffectData()
        {
            return ArmorEffect.Instance.GetData((ArmorEffectType)ItemBase.ItemEffectId, (int)GetLv());
        }

        /// <summary>
        /// The equipment row of the item at its star.
        /// </summary>
        public ItemEquipData GetItemEquipData()
        {
            return ItemEquipCsv.Instance.GetEquipData(ItemTypeId, Star);
        }

        // ---- copies and lookups ----

        /// <summary>
        /// A copy of the item at another level, for comparing values.
        /// </summary>
        public static EquipItem CreateAtLevel(EquipItem item, uint level)
        {
            EquipItem copy = (EquipItem)item.MemberwiseClone();
            copy.mHoleLevels = (byte[])item.mHoleLevels.Clone();
            copy.mLevel = level;
            return copy;
        }

        public static EquipItem Build(EquipItem item, uint level) { return CreateAtLevel(item, level); }
        public static EquipItem GetUpgradeMax(EquipItem item, uint level) { return CreateAtLevel(item, level); }

        /// <summary>
        /// The reference weapon a panel's bar measures an attribute against: among the weapons
        /// of the item's type in the equipment table, each at its highest level, the one with the
        /// most of the attribute (ACCURATE: the least spread). The item itself when there is none.
        /// </summary>
        public static EquipItem DefaultValue(EquipItem item, AttributeCalculate.Define define)
        {
            EquipItem best = item;
            float bestValue = 0;
            ItemType kind = ItemTypeUtil.ParseItemType(item.ItemTypeId);
            foreach (ItemEquipData data in ItemEquipCsv.Instance.DataById.Values)
            {
                if (data.Hole != 0 || ItemTypeUtil.ParseItemType(data.ItemTypeId) != kind)
                {
                    continue;
                }
                EquipItem candidate = new EquipItem(ItemTypeUtil.ItemTypeToULId(data.ItemTypeId, data.Star));
                candidate.mLevel = candidate.EquipMaxLevel();
                float value = AttributeValue(candidate, define);
                bool better = define == AttributeCalculate.Define.ACCURATE ? value < bestValue : value > bestValue;
                if (best == item || better)
                {
                    best = candidate;
                    bestValue = value;
                }
            }
            return best;
        }

        private static float AttributeValue(EquipItem item, AttributeCalculate.Define define)
        {
            switch (define)
            {
                case AttributeCalculate.Define.POWER: return item.GetPowerRate();
                case AttributeCalculate.Define.RATE: return item.GetRateRate();
                case AttributeCalculate.Define.MRC:
                case AttributeCalculate.Define.ACCURATE: return item.GetMrcRate();
                case AttributeCalculate.Define.LUCKY: return item.GetLuckyRate();
                case AttributeCalculate.Define.VCP: return item.GetVcp();
                case AttributeCalculate.Define.RPM: return item.GetRpmRate();
                case AttributeCalculate.Define.REC: return item.GetRecRate();
                default: return item.GetRocRate();
            }
        }

        /// <summary>
        /// A template item of a table id at the lowest star and level.
        /// </summary>
        public static EquipItem Create(uint itemTypeId)
        {
            return new EquipItem(ItemTypeUtil.ItemTypeToULId(itemTypeId));
        }

        public static EquipItem CreateEquip(uint itemTypeId) { return Create(itemTypeId); }

        /// <summary>
        /// The character's own item of that ULid, or a template of it when the character has none.
        /// </summary>
        public static EquipItem GetEquipItemDataByULID(uint ulid)
        {
            EquipItem item = GameContext.GetInstance() != null ? GameContext.GetInstance().GetEquips().GetItem(ulid) : null;
            return item ?? new EquipItem(ulid);
        }

        public static uint GetIDFromItemUlid(uint ulid)
        {
            return ItemTypeUtil.ItemULidToTypeId(ulid);
        }
    }
}
