/*
 * Fills a WeaponPropertyStatic from CSV configuration, keyed by its WeaponBaseId. LoadStaticData
 * reads the item row from item.csv and the per-star row from item_gun.csv. It then adds accuracy
 * and recoil values, each summed over the matching ItemEquipCsv rows for the weapon itself and its
 * holes. It finishes by calling LoadDynamicData, which overwrites damage, crit rate and a few gun-
 * or melee-specific fields with values from GetWeaponProperty and GetHoleProperty that include the
 * item level and each hole level. Nothing is held between calls; all data comes from the CSV
 * tables and the ItemEquipCsv singleton.
 */
using System;
using UnityEngine;
using CSVData;
using ShareCode.AC;
using PropertyType = CSVData.EPropertyType;

namespace NetGame.Data
{
    /// <summary>
    /// Holds no state of its own; each method works only on its arguments, the loaded tables and
    /// ItemEquipCsv.Instance.
    /// </summary>
    public class WeaponPropertyStaticLoader
    {
        /// <summary>
        /// Populates mWPropertyStatic from its WeaponBaseId. If the item row or star row is
        /// missing, it logs and returns before writing anything, so the object keeps whatever
        /// values it had. Fields set here from item_gun.csv and later rewritten by LoadDynamicData
        /// end up holding the dynamic values.
        /// </summary>
        public static void LoadStaticData(WeaponPropertyStatic mWPropertyStatic)
        {
            EquipBaseId mBaseId = mWPropertyStatic.WeaponBaseId;

            // Builds the row key for item_gun.csv from the star level in the hundred-thousands
            // plus the type id times 100. For ItemTypeId 1203 and StarLevel 2, the key is 120300 +
            // 200000 = 320300.
            int key = mBaseId.ItemTypeId * 100 + mBaseId.StarLevel * 100000;

            // mTable1 is keyed by the raw type id and mTable by the composite key. Both keys are
            // checked before any field is written, so the indexers below only run on rows that
            // exist.
            CSVTable mTable1 = CSVTableBundle.Load("equip/item.csv");
            CSVTable mTable = CSVTableBundle.Load("equip/item_gun.csv");
            if (!mTable1.IsExistKey(mBaseId.ItemTypeId))
            {
                Debug.LogError("物品中的配件id不存在:" + mBaseId.ItemTypeId);
                return;
            }
            // A type id present in item.csv can still lack a row for this particular star level,
            // which is why this second check is separate and logs both ids.
            if (!mTable.IsExistKey(key))
            {
                Debug.LogError("物品中的配件id不存在:" + mBaseId.ItemTypeId + "  对应的等级配件不存在:" + mBaseId.StarLevel);
                return;
            }
            // The item category is derived from the type id.
            ItemType mBaseType = ItemTypeUtil.ParseItemType(mBaseId.ItemTypeId);
            // Appearance holds either one id or two ids split at the first '/'. "1001/2002" gives
            // 1001 and 2002, while "1001" gives 1001 and leaves the second id at 0.
            string appearanceStr = mTable1[mBaseId.ItemTypeId]["Appearance"];
            int index = appearanceStr.IndexOf('/');
            int appearanceId1 = 0;
            int appearanceId2 = 0;
            if (index >= 0)
            {
                appearanceId1 = CastUtil.ParseInt(appearanceStr.Substring(0, index));
                appearanceId2 = CastUtil.ParseInt(appearanceStr.Substring(index + 1, appearanceStr.Length - index - 1));
            }
            else
            {
                appearanceId1 = CastUtil.ParseInt(appearanceStr);
            }
            mWPropertyStatic.AppearanceId1 = appearanceId1;
            mWPropertyStatic.AppearanceId2 = appearanceId2;
            // Prop items take their base damage from item.csv, and every other type takes it from
            // the star row. For gun and melee types, LoadDynamicData later replaces this value
            // when ItemEquipCsv has an equip row for them.
            if (ItemTypeUtil.IsPropItem(mBaseType))
            {
                mWPropertyStatic.Damage = CastUtil.ParseFloat(mTable1[mBaseId.ItemTypeId]["PVPBaseValue"]);
            }
            else
            {
                mWPropertyStatic.Damage = CastUtil.ParseFloat(mTable[key]["PVPBaseValue"]);
            }
            // Several fields read columns with different names: LoadDuration reads ReloadTime,
            // BulletCount reads PelletCount, CartridgeCapacity reads BulletCount, and Property1 to
            // Property3 read WeaponScopeID, MuzzleID and MagazineID. Keep this mapping in mind
            // when editing either the table or the fields.
            mWPropertyStatic.WeapAddSpeedFactor = CastUtil.ParseFloat(mTable[key]["AddSpeedFactor"]);
            mWPropertyStatic.PenetrateCount = CastUtil.ParseInt(mTable[key]["PenetrateCount"]);
            mWPropertyStatic.PenetrateRangeFactor = CastUtil.ParseFloat(mTable[key]["PenetrateRangeFactor"]);
            mWPropertyStatic.BulletCount = CastUtil.ParseInt(mTable[key]["PelletCount"]);
            mWPropertyStatic.WeaponFOV = CastUtil.ParseFloat(mTable[key]["WeaponFOV"]);
            mWPropertyStatic.WeaponFOV2 = CastUtil.ParseFloat(mTable[key]["WeaponFOV2"]);
            mWPropertyStatic.Range = CastUtil.ParseFloat(mTable[key]["Range"]);
            mWPropertyStatic.DamageReductionValue = CastUtil.ParseFloat(mTable[key]["DamageReductionValue"]);
            mWPropertyStatic.DamageReductionRange = CastUtil.ParseFloat(mTable[key]["DamageReductionRange"]);

            mWPropertyStatic.BoltLoadTime = CastUtil.ParseFloat(mTable[key]["BoltLoadTime"]);
            mWPropertyStatic.LoadDuration = CastUtil.ParseFloat(mTable[key]["ReloadTime"]);
            mWPropertyStatic.BringupTime = CastUtil.ParseFloat(mTable[key]["BringupTime"]);
            mWPropertyStatic.PutDownTime = CastUtil.ParseFloat(mTable[key]["PutDownTime"]);
            mWPropertyStatic.C_Stand_CrossHairSpread = CastUtil.ParseFloat(mTable[key]["C_Stand_CrossHairSpread"]);
            mWPropertyStatic.C_Walk_CrossHairSpread = CastUtil.ParseFloat(mTable[key]["C_Walk_CrossHairSpread"]);
            mWPropertyStatic.C_Jump_CrossHairSpread = CastUtil.ParseFloat(mTable[key]["C_Jump_CrossHairSpread"]);
            mWPropertyStatic.C_Crouch_CrossHairSpread = CastUtil.ParseFloat(mTable[key]["C_Crouch_CrossHairSpread"]);
            mWPropertyStatic.C_CrossHairMaxSpread = CastUtil.ParseFloat(mTable[key]["C_CrossHairMaxSpread"]);
            mWPropertyStatic.C_CrossHairMinSpread = CastUtil.ParseFloat(mTable[key]["C_CrossHairMinSpread"]);
            mWPropertyStatic.C_CrossHairMaxLength = CastUtil.ParseFloat(mTable[key]["C_CrossHairMaxLength"]);
            mWPropertyStatic.C_CrossHairMinLength = CastUtil.ParseFloat(mTable[key]["C_CrossHairMinLength"]);
            mWPropertyStatic.C_CrossHairRaise = CastUtil.ParseFloat(mTable[key]["C_CrossHairRaise"]);
            mWPropertyStatic.C_CrossHairDecay = CastUtil.ParseFloat(mTable[key]["C_CrossHairDecay"]);
            mWPropertyStatic.HideCrossHair = CastUtil.ParseInt(mTable[key]["HideCrossHair"]);
            mWPropertyStatic.PreFireTime = CastUtil.ParseFloat(mTable[key]["PreFireTime"]);
            mWPropertyStatic.EffectDelayTime = CastUtil.ParseFloat(mTable[key]["EffectDelayTime"]);
            mWPropertyStatic.EffectDelayTime2 = CastUtil.ParseFloat(mTable[key]["EffectDelayTime2"]);
            mWPropertyStatic.Automatic = CastUtil.ParseInt(mTable[key]["Automatic"]);
            mWPropertyStatic.BurstFireCount = CastUtil.ParseInt(mTable[key]["BurstFireCount"]);
            mWPropertyStatic.BurstShootInterval = CastUtil.ParseFloat(mTable[key]["BurstShootInterval"]);
            mWPropertyStatic.PumpAm = CastUtil.ParseInt(mTable[key]["PumpAm"]);
            mWPropertyStatic.Property1 = CastUtil.ParseInt(mTable[key]["WeaponScopeID"]);
            mWPropertyStatic.Property2 = CastUtil.ParseInt(mTable[key]["MuzzleID"]);
            mWPropertyStatic.Property3 = CastUtil.ParseInt(mTable[key]["MagazineID"]);
            mWPropertyStatic.CartridgeCapacity = CastUtil.ParseInt(mTable[key]["BulletCount"]);
            mWPropertyStatic.MaxBulletCoef1 = CastUtil.ParseInt(mTable[key]["MaxBulletCoef"]);
            mWPropertyStatic.MaxBulletCoef2 = CastUtil.ParseInt(mTable[key]["MaxBulletCoef2"]);
            // Reserve ammo is the magazine size times the coefficient, using the table capacity.
            // For example, a 30-round magazine with MaxBulletCoef 4 gives 120. LoadDynamicData
            // runs afterwards and may change CartridgeCapacity without recomputing these two
            // totals.
            mWPropertyStatic.MaxBulletCount1 = mWPropertyStatic.CartridgeCapacity * mWPropertyStatic.MaxBulletCoef1;
            mWPropertyStatic.MaxBulletCount2 = mWPropertyStatic.CartridgeCapacity * mWPropertyStatic.MaxBulletCoef2;
            mWPropertyStatic.ShootInterval = CastUtil.ParseFloat(mTable[key]["ShootInterval"]);
            mWPropertyStatic.CriticalHitRate = CastUtil.ParseFloat(mTable[key]["CriticalHitRate"]);
            mWPropertyStatic.RefillRate = CastUtil.ParseInt(mTable[key]["RefillRate"]);
            mWPropertyStatic.FireWidth = CastUtil.ParseInt(mTable[key]["FireWidth"]);

            //Accuracy
            mWPropertyStatic.S_Stand_SpreadOffset = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.StandSpreadOffset, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Walk_SpreadOffset = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.WalkSpreadOffset, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Jump_SpreadOffset = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.JumpSpreadOffset, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Crouch_SpreadOffset = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.CrouchSpreadOffset, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.S_Stand_SpreadFactor = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.StandSpreadFactor, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Walk_SpreadFactor = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.WalkSpreadFactor, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Jump_SpreadFactor = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.JumpSpreadFactor, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Crouch_SpreadFactor = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.CrouchSpreadFactor, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.S_Stand_SpreadMax = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.StandSpreadMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Walk_SpreadMax = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.WalkSpreadMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Jump_SpreadMax = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.JumpSpreadMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.S_Crouch_SpreadMax = GetAccuracyPropertyIncludeHoles((int)AccuracyProperty.CrouchSpreadMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            //Recoil
            mWPropertyStatic.B_Stand_UpBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_UpBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_LateralBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_LateralBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_UpModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_UpModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_LateralModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_LateralModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_UpMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_UpMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_UpMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_UpMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_LateralMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_LateralMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_LateralMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_LateralMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Stand_ChangeDirProb = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Stand_ChangeDirProb, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.B_Walk_UpBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_UpBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_LateralBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_LateralBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_UpModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_UpModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_LateralModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_LateralModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_UpMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_UpMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_UpMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_UpMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_LateralMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_LateralMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_LateralMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_LateralMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Walk_ChangeDirProb = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Walk_ChangeDirProb, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.B_Jump_UpBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_UpBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_LateralBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_LateralBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_UpModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_UpModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_LateralModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_LateralModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_UpMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_UpMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_UpMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_UpMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_LateralMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_LateralMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_LateralMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_LateralMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Jump_ChangeDirProb = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Jump_ChangeDirProb, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.B_Crouch_UpBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_UpBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_LateralBase = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_LateralBase, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_UpModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_UpModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_LateralModifier = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_LateralModifier, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_UpMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_UpMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_UpMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_UpMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_LateralMax = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_LateralMax, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_LateralMaxView = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_LateralMaxView, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);
            mWPropertyStatic.B_Crouch_ChangeDirProb = GetRecoilPropertyIncludeHoles((int)RecoilProperty.B_Crouch_ChangeDirProb, (uint)mBaseId.ItemTypeId, (uint)mBaseId.StarLevel, mBaseId);

            mWPropertyStatic.PunchAngleDecaySpeed = CastUtil.ParseFloat(mTable[key]["PunchAngleDecaySpeed"]);

            // This must run after the fields above are set, because it overwrites Damage,
            // CriticalHitRate and the gun or melee fields with values adjusted for level and
            // holes.
            LoadDynamicData(mWPropertyStatic);

            //高射速武器可能导致动画连续跳动,特加上前端射速乘速度
            float shootIntervalSend = CastUtil.ParseFloat(mTable[key]["ShootInterval"]);
            // A positive table interval gives the ratio of the current ShootInterval to it. A zero
            // interval would make the ratio infinite or NaN, so any value that isn't positive
            // falls back to a factor of 1.
            if (shootIntervalSend > 0)
            {
                mWPropertyStatic.ShootIntervalUpFactor = mWPropertyStatic.ShootInterval / shootIntervalSend;
            }
            else
            {
                mWPropertyStatic.ShootIntervalUpFactor = 1;
            }
        }

        /// <summary>
        /// 根据道具替换动态改变量(暂时只有枪,砍刀)
        /// </summary>
        public static void LoadDynamicData(WeaponPropertyStatic mWPropertyStatic)
        {
            // Looks up the equip row for this type and star. If there is no row, nothing is
            // changed and the table values from LoadStaticData stay in place. This method reads
            // only WeaponBaseId from the object, so it can also be called on its own.
            ItemEquipData mEquipData = ItemEquipCsv.Instance.GetEquipData((uint)mWPropertyStatic.WeaponBaseId.ItemTypeId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel);
            if (mEquipData != null)
            {
                ItemType itemType = ItemTypeUtil.ParseItemType(mWPropertyStatic.WeaponBaseId.ItemTypeId);
                // Gun types are taken as the ItemType range from Wp_Pistol to Wp_Special, so this
                // test depends on the enum's order. Melee is matched separately, and any other
                // type is left unchanged.
                if (itemType >= ItemType.Wp_Pistol && itemType <= ItemType.Wp_Special)
                {
                    // Damage is the base value plus ten times the summed factor, truncated to an
                    // int. The 10.00001 multiplier keeps a sum stored as 0.29999998 from giving
                    // 2.9999998 and truncating to 2; it gives 3.0000028 instead, which truncates
                    // to 3.
                    mWPropertyStatic.Damage = mEquipData.PvpBaseValue + (int)(GetWeaponProperty((int)PropertyType.E_DamageFactor, mWPropertyStatic) * 10.00001f);
                    mWPropertyStatic.CriticalHitRate = GetWeaponProperty((int)PropertyType.E_CriticalHitRate, mWPropertyStatic);
                    // Capacity and refill rate come from the same level and hole sum. The int
                    // casts truncate toward zero, so a sum of 29.9 becomes 29.
                    mWPropertyStatic.CartridgeCapacity = (int)GetWeaponProperty((int)PropertyType.E_BulletCount, mWPropertyStatic);
                    mWPropertyStatic.LoadDuration = GetWeaponProperty((int)PropertyType.E_ReloadTime, mWPropertyStatic);
                    mWPropertyStatic.RefillRate = (int)GetWeaponProperty((int)PropertyType.E_RefillRate, mWPropertyStatic);
                }
                else if (itemType == ItemType.Wp_Melee)
                {
                    // Melee uses its own property ids with the same damage formula, and sets Range
                    // and FireWidth in place of magazine and reload values.
                    mWPropertyStatic.Damage = mEquipData.PvpBaseValue + (int)(GetWeaponProperty((int)PropertyType.E_Melee_DamageFactor, mWPropertyStatic) * 10.00001f);
                    mWPropertyStatic.CriticalHitRate = GetWeaponProperty((int)PropertyType.E_Melee_CriticalHitRate, mWPropertyStatic);
                    mWPropertyStatic.Range = GetWeaponProperty((int)PropertyType.E_Melee_Range, mWPropertyStatic);
                    mWPropertyStatic.FireWidth = GetWeaponProperty((int)PropertyType.E_Melee_FireWidth, mWPropertyStatic);
                }
            }
        }

        /// <summary>
        /// 获取武器的属性值(包含孔及等级)
        /// </summary>
        public static float GetWeaponProperty(int _propertyId, WeaponPropertyStatic mWPropertyStatic)
        {
            // Sums one property over seven entries, each at the weapon's star. The first is the
            // weapon's own entry at ItemLevel, passed with ITEM_HOLE_BASE_LEVEL as the hole
            // argument. The rest are holes 0 through 5 at HoleLevel0 through HoleLevel5.
            return GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.ItemLevel, ItemUtils.ITEM_HOLE_BASE_LEVEL, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel0, 0, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel1, 1, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel2, 2, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel3, 3, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel4, 4, mWPropertyStatic) +
            GetHoleProperty(_propertyId, (uint)mWPropertyStatic.WeaponBaseId.StarLevel, (uint)mWPropertyStatic.WeaponBaseId.HoleLevel.HoleLevel5, 5, mWPropertyStatic);
        }

        /// <summary>
        /// Forwards to ItemEquipCsv.GetProperty with the weapon's type id. _star, _CurLevelIndex
        /// and _hole are passed unchanged, and nothing else from mWPropertyStatic is read.
        /// </summary>
        public static float GetHoleProperty(int propertyId, uint _star, uint _CurLevelIndex, uint _hole, WeaponPropertyStatic mWPropertyStatic)
        {
            return ItemEquipCsv.Instance.GetProperty(propertyId, (uint)mWPropertyStatic.WeaponBaseId.ItemTypeId, _star, _CurLevelIndex, _hole);
        }

        /// <summary>
        /// take care of accuracy property include holes!  对精确度属性计算包括孔
        /// </summary>
        public static float GetAccuracyPropertyIncludeHoles(int accuracyPropertyId, uint itemTypeId, uint star, EquipBaseId item)
        {
            // Starts from zero so the result is the plain sum of every matching row. With no
            // matching rows it returns 0.
            float _value = 0;

            //根据信息查找表

            foreach (ItemEquipData itemEquipDataObj in ItemEquipCsv.Instance.DataById.Values)
            {
                // Hole 0 marks the weapon's own row, which is scaled by ItemLevel. The continue
                // keeps that row out of the hole branch below.
                if (itemEquipDataObj.ItemTypeId == itemTypeId && itemEquipDataObj.Star == star && itemEquipDataObj.Hole == 0)
                {
                    // Each row adds its base plus its delta times the levels above
                    // ITEM_HOLE_BASE_LEVEL. A row three levels above it, with delta 0.5 and base
                    // 2, adds 3 * 0.5 + 2 = 3.5.
                    _value += (item.ItemLevel - ItemUtils.ITEM_HOLE_BASE_LEVEL) * itemEquipDataObj.AccuracyPropertyDelta[accuracyPropertyId] + itemEquipDataObj.AccuracyPropertyBase[accuracyPropertyId];
                    continue;
                }

                //其他加成            itemEquipDataObj.Hole-1 对应孔的索引
                if (itemEquipDataObj.ItemTypeId == itemTypeId && itemEquipDataObj.Star == star)
                {
                    // Hole n reads HoleLevel[n - 1], so hole 1 uses the first slot. Every row for
                    // this type and star with a nonzero Hole must map to a valid HoleLevel index.
                    _value += (item.HoleLevel[itemEquipDataObj.Hole - 1] - ItemUtils.ITEM_HOLE_BASE_LEVEL) * itemEquipDataObj.AccuracyPropertyDelta[accuracyPropertyId] + itemEquipDataObj.AccuracyPropertyBase[accuracyPropertyId];
                }
            }

            return _value;
        }

        /// <summary>
        /// Uses the same summation as GetAccuracyPropertyIncludeHoles, but over the recoil base and
        /// delta arrays. Every row matching type and star adds its base plus its delta times the
        /// levels above ITEM_HOLE_BASE_LEVEL. Hole 0 uses ItemLevel and hole n uses HoleLevel[n -
        /// 1].
        /// </summary>
        public static float GetRecoilPropertyIncludeHoles(int recoilPropertyId, uint itemTypeId, uint star, EquipBaseId item)
        {
            float _value = 0;
            foreach (ItemEquipData itemEquipDataObj in ItemEquipCsv.Instance.DataById.Values)
            {
                //查看武器自身
                if (itemEquipDataObj.ItemTypeId == itemTypeId && itemEquipDataObj.Star == star && itemEquipDataObj.Hole == 0)
                {
                    // A weapon whose level equals ITEM_HOLE_BASE_LEVEL contributes only its base
                    // value, since the delta term is zero.
                    _value += (item.ItemLevel - ItemUtils.ITEM_HOLE_BASE_LEVEL) * itemEquipDataObj.RecoilPropertyDelta[recoilPropertyId] + itemEquipDataObj.RecoilPropertyBase[recoilPropertyId];
                    continue;
                }

                //其他加成            itemEquipDataObj.Hole-1 对应孔的索引
                if (itemEquipDataObj.ItemTypeId == itemTypeId && itemEquipDataObj.Star == star)
                {
                    // Hole rows add to the same running total as the weapon row, so the order of
                    // DataById affects the sum only through float rounding.
                    _value += (item.HoleLevel[itemEquipDataObj.Hole - 1] - ItemUtils.ITEM_HOLE_BASE_LEVEL) * itemEquipDataObj.RecoilPropertyDelta[recoilPropertyId] + itemEquipDataObj.RecoilPropertyBase[recoilPropertyId];
                }
            }
            return _value;
        }
    }
}
