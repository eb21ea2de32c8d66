/*
 * Builds the stat block of one weapon in two passes. LoadStaticData reads an item table keyed by
 * ItemTypeId and a weapon table keyed by a value combining ItemTypeId and Star, and fills the
 * fields from their columns and from constant-table values. When equipItem is set, the A_, S_ and
 * B_ fields are instead summed from per-hole equip data by the two IncludeHoles helpers.
 * LoadDynamicData then overwrites damage, fire rate, ammo and range stats from whichever owner
 * holds the weapon (player, pet, slot mercenary or ally entry) and recomputes
 * ShootIntervalUpFactor against the table's base interval. The dynamic pass reuses the
 * MaxBulletCoef values set by the static pass, so LoadStaticData has to run first;
 * GetMaxBulletCount and IsMainWeapon read the results.
 */
using Gameplay;

public class ItemWeapon
{
	/// <summary>
	/// When this is non-null before LoadStaticData runs, its ItemTypeId, Star, Level and HoleLevels
	/// decide the A_, S_ and B_ values instead of the weapon table columns; LoadDynamicData does
	/// not read it.
	/// </summary>
	public EquipItem equipItem;

	public uint Cid;

	/// <summary>
	/// Row key for the item table and first factor of the weapon table key; a value of zero makes
	/// LoadDynamicData return at once.
	/// </summary>
	public int ItemTypeId;

	/// <summary>
	/// Second factor of the weapon table key, so each star level reads its own weapon row; after
	/// changing it, LoadStaticData must run again for the stats to follow.
	/// </summary>
	public int Star;

	/// <summary>
	/// StarParam and Enchant are the star level under the names the animation event callers use.
	/// </summary>
	public int StarParam { get { return Star; } }

	public int Enchant { get { return Star; } }

	public int DefaultZhunJingId;

	public int LeftHandModel;

	public int HideCrossHair;

	public int Property1;

	public int Property2;

	public int Property3;

	public float EffectDelayTime;

	public float EffectDelayTime2;

	public float PreFireTime;

	public int AutoFire;

	public float WeaponFOV2;

	public int BurstFireCount;

	public float BurstShootInterval;

	public int PumpAm;

	public float PunchAngleDecaySpeed;

	public float Damage;

	public float A_Accuracy;

	public float A_MaxAccuracy;

	public float A_MinAccuracy;

	public float A_AccuracyDivisor;

	public float A_AccuracyFactor;

	public float A_AccuracyOffset;

	public float S_Stand_SpreadOffset;

	public float S_Walk_SpreadOffset;

	public float S_Jump_SpreadOffset;

	public float S_Crouch_SpreadOffset;

	public float S_Stand_SpreadFactor;

	public float S_Walk_SpreadFactor;

	public float S_Jump_SpreadFactor;

	public float S_Crouch_SpreadFactor;

	public float S_Stand_SpreadMax;

	public float S_Walk_SpreadMax;

	public float S_Jump_SpreadMax;

	public float S_Crouch_SpreadMax;

	public float B_Stand_UpBase;

	public float B_Stand_LateralBase;

	public float B_Stand_UpModifier;

	public float B_Stand_LateralModifier;

	public float B_Stand_UpMax;

	public float B_Stand_UpMaxView;

	public float B_Stand_LateralMax;

	public float B_Stand_LateralMaxView;

	public float B_Stand_ChangeDirProb;

	public float B_Walk_UpBase;

	public float B_Walk_LateralBase;

	public float B_Walk_UpModifier;

	public float B_Walk_LateralModifier;

	public float B_Walk_UpMax;

	public float B_Walk_UpMaxView;

	public float B_Walk_LateralMax;

	public float B_Walk_LateralMaxView;

	public float B_Walk_ChangeDirProb;

	public float B_Jump_UpBase;

	public float B_Jump_LateralBase;

	public float B_Jump_UpModifier;

	public float B_Jump_LateralModifier;

	public float B_Jump_UpMax;

	public float B_Jump_UpMaxView;

	public float B_Jump_LateralMax;

	public float B_Jump_LateralMaxView;

	public float B_Jump_ChangeDirProb;

	public float B_Crouch_UpBase;

	public float B_Crouch_LateralBase;

	public float B_Crouch_UpModifier;

	public float B_Crouch_LateralModifier;

	public float B_Crouch_UpMax;

	public float B_Crouch_UpMaxView;

	public float B_Crouch_LateralMax;

	public float B_Crouch_LateralMaxView;

	public float B_Crouch_ChangeDirProb;

	public float ShootInterval;

	public float C_Stand_CrossHairSpread;

	public float C_Walk_CrossHairSpread;

	public float C_Jump_CrossHairSpread;

	public float C_Crouch_CrossHairSpread;

	public float C_CrossHairMaxSpread;

	public float C_CrossHairMinSpread;

	public float C_CrossHairMaxLength;

	public float C_CrossHairMinLength;

	public float C_CrossHairRaise;

	public float C_CrossHairDecay;

	/// <summary>
	/// Multipliers that turn CartridgeCapacity into the five MaxBulletCount values; only the first
	/// two come from the weapon table, and LoadStaticData copies the first into the other three.
	/// </summary>
	public int MaxBulletCoef1;

	public int MaxBulletCoef2;

	public int MaxBulletCoef3;

	public int MaxBulletCoef4;

	public int MaxBulletCoef5;

	/// <summary>
	/// Derived rather than read: each count is CartridgeCapacity times the matching coefficient,
	/// and it is recomputed whenever an owner's capacity replaces CartridgeCapacity.
	/// </summary>
	public int MaxBulletCount1;

	public int MaxBulletCount2;

	public int MaxBulletCount3;

	public int MaxBulletCount4;

	public int MaxBulletCount5;

	public int CartridgeCapacity;

	public float LoadDuration;

	public float WeapAddSpeedFactor;

	public float Range;

	public int PenetrateCount;

	public float PenetrateRangeFactor;

	public int BulletCount;

	public float WeaponFOV;

	public float DamageReductionValue;

	public float DamageReductionRange;

	public float ZoomInTime;

	public float ZoomOutTime;

	public float BringupTime;

	public float PutDownTime;

	public int AutoCloseTelescope;

	public int AppearanceId;

	public float Viscous;

	public float Impact;

	/// <summary>
	/// LoadStaticData sets this from a constant, and LoadDynamicData replaces it with the decoded
	/// level of the owner's item whenever one is found.
	/// </summary>
	public int EquipLevel;

	public float WeapCriticalHitRate;

	public int WeapArmorDefeating;

	public int RefillRate;

	public float FireWidth;

	public float HitRecover;

	public float PropDamageA;

	public float PropDamageB;

	/// <summary>
	/// Only LoadDynamicData writes this: the current ShootInterval divided by the weapon table's
	/// base interval, or a constant when that base is not above a threshold.
	/// </summary>
	public float ShootIntervalUpFactor;

	/// <summary>
	/// A single shared instance with every field at its default value; the fields are public and
	/// mutable, so a change made through it is seen by every holder of this reference.
	/// </summary>
	public static ItemWeapon NullItemWeapon = new ItemWeapon();

	public ItemWeapon()
	{
	}

	public void Initialize()
	{
	}

	/// <summary>
	/// Fills the static stats in a fixed order: key lookup and existence checks, then the
	/// weapon-row fields, the appearance split, the A_/S_ and B_ blocks chosen by equipItem, and
	/// finally the remaining weapon-row and item-row fields.
	/// </summary>
	public void LoadStaticData()
	{
		// The weapon table has one row per ItemTypeId and Star pair; the key combines both with
		// two multipliers from the constant table, and LoadDynamicData rebuilds it with its own
		// pair of constants.
		int weaponKey = ItemTypeId * ConstantTable.GetInt(82532) + Star * ConstantTable.GetInt(82536);
		CSVTable itemTable = CSVTableBundle.Load(StringTable.GetString(6398));
		CSVTable weaponTable = CSVTableBundle.Load(StringTable.GetString(7006));
		// A missing item row or weapon row logs an error and returns before any field is written,
		// so the instance keeps its earlier values (all defaults for a fresh one).
		if (!itemTable.IsExistKey(ItemTypeId))
		{
			UnityEngine.Debug.LogError(StringTable.GetString(57641) + ItemTypeId);
			return;
		}
		if (!weaponTable.IsExistKey(weaponKey))
		{
			// The error text is built from four pieces placed in an object array, whose size and
			// slot indices come from the constant table, and then joined with string.Concat.
			object[] parts = new object[ConstantTable.GetInt(82540)];
			parts[ConstantTable.GetInt(82544)] = StringTable.GetString(57779);
			parts[ConstantTable.GetInt(82548)] = ItemTypeId;
			parts[ConstantTable.GetInt(82552)] = StringTable.GetString(57919);
			parts[ConstantTable.GetInt(82556)] = Star;
			UnityEngine.Debug.LogError(string.Concat(parts));
			return;
		}
		// Each stat below reads one cell, found by a column name from the string table, and passes
		// the cell to CastUtil with a constant-table value as the second argument.
		var row = weaponTable[weaponKey];
		var itemRow = itemTable[ItemTypeId];
		Damage = CastUtil.ParseFloat(row[StringTable.GetString(57936)], ConstantTable.GetFloat(82560));
		ShootInterval = CastUtil.ParseFloat(row[StringTable.GetString(57949)], ConstantTable.GetFloat(82564));
		CartridgeCapacity = CastUtil.ParseInt(row[StringTable.GetString(57976)], ConstantTable.GetInt(82568));
		MaxBulletCoef1 = CastUtil.ParseInt(row[StringTable.GetString(7264)], ConstantTable.GetInt(82572));
		MaxBulletCoef2 = CastUtil.ParseInt(row[StringTable.GetString(7293)], ConstantTable.GetInt(82576));
		// Coefficients 3 to 5 are not read from the table, so after this method MaxBulletCount3 to
		// 5 equal MaxBulletCount1.
		MaxBulletCoef3 = MaxBulletCoef1;
		MaxBulletCoef4 = MaxBulletCoef1;
		MaxBulletCoef5 = MaxBulletCoef1;
		// Example: a capacity of 30 and a coefficient of 4 give a count of 120.
		MaxBulletCount1 = CartridgeCapacity * MaxBulletCoef1;
		MaxBulletCount2 = CartridgeCapacity * MaxBulletCoef2;
		MaxBulletCount3 = CartridgeCapacity * MaxBulletCoef3;
		MaxBulletCount4 = CartridgeCapacity * MaxBulletCoef4;
		MaxBulletCount5 = CartridgeCapacity * MaxBulletCoef5;
		LoadDuration = CastUtil.ParseFloat(row[StringTable.GetString(58011)], ConstantTable.GetFloat(82580));
		WeapAddSpeedFactor = CastUtil.ParseFloat(row[StringTable.GetString(58036)], ConstantTable.GetFloat(82584));
		PenetrateCount = CastUtil.ParseInt(row[StringTable.GetString(58065)], ConstantTable.GetInt(82588));
		PenetrateRangeFactor = CastUtil.ParseFloat(row[StringTable.GetString(58094)], ConstantTable.GetFloat(82592));
		BulletCount = CastUtil.ParseInt(row[StringTable.GetString(58135)], ConstantTable.GetInt(82596));
		WeaponFOV = CastUtil.ParseFloat(row[StringTable.GetString(58158)], ConstantTable.GetFloat(82600));
		Range = CastUtil.ParseFloat(row[StringTable.GetString(58177)], ConstantTable.GetFloat(82604));
		DamageReductionValue = CastUtil.ParseFloat(row[StringTable.GetString(58196)], ConstantTable.GetFloat(82608));
		DamageReductionRange = CastUtil.ParseFloat(row[StringTable.GetString(58223)], ConstantTable.GetFloat(82612));
		// The zoom times, the telescope flag and the default id take constant-table values rather
		// than table columns, so they are the same for every weapon loaded here.
		ZoomInTime = ConstantTable.GetFloat(82616);
		ZoomOutTime = ConstantTable.GetFloat(82620);
		BringupTime = CastUtil.ParseFloat(row[StringTable.GetString(58256)], ConstantTable.GetFloat(82624));
		PutDownTime = CastUtil.ParseFloat(row[StringTable.GetString(58279)], ConstantTable.GetFloat(82628));
		AutoCloseTelescope = ConstantTable.GetInt(82632);
		DefaultZhunJingId = ConstantTable.GetInt(82636);
		// The appearance cell may hold two numbers with a separator character taken from the
		// constant table. IndexOf returns -1 when that character is absent. When the index reaches
		// the constant threshold, the substring of length separatorIndex becomes AppearanceId and
		// the text after the separator becomes LeftHandModel. Otherwise the whole cell becomes
		// AppearanceId and LeftHandModel keeps its previous value.
		string appearance = itemRow[StringTable.GetString(6719)];
		int separatorIndex = appearance.IndexOf((char)ConstantTable.GetInt(82640));
		int appearanceId;
		if (separatorIndex >= ConstantTable.GetInt(82648))
		{
			appearanceId = CastUtil.ParseInt(appearance.Substring(ConstantTable.GetInt(82652), separatorIndex), ConstantTable.GetInt(82656));
			LeftHandModel = CastUtil.ParseInt(appearance.Substring(separatorIndex + ConstantTable.GetInt(82660), appearance.Length - separatorIndex - ConstantTable.GetInt(82664)), ConstantTable.GetInt(82668));
		}
		else
		{
			appearanceId = CastUtil.ParseInt(appearance, ConstantTable.GetInt(82672));
		}
		AppearanceId = appearanceId;
		// Like the zoom fields, these three take constant-table values rather than columns.
		Viscous = ConstantTable.GetFloat(82676);
		Impact = ConstantTable.GetFloat(82680);
		EquipLevel = ConstantTable.GetInt(82684);
		// This check chooses the source of the A_ and S_ fields. With an equip item, each field is
		// summed by GetAccuracyPropertyIncludeHoles, using the equip item's own type and star
		// rather than this weapon's. Without one, the A_ fields are constants and the S_ fields
		// are weapon-row columns.
		if (equipItem != null)
		{
			A_Accuracy = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82688), equipItem.ItemTypeId, equipItem.Star, equipItem);
			A_MaxAccuracy = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82692), equipItem.ItemTypeId, equipItem.Star, equipItem);
			A_MinAccuracy = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82696), equipItem.ItemTypeId, equipItem.Star, equipItem);
			A_AccuracyDivisor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82700), equipItem.ItemTypeId, equipItem.Star, equipItem);
			A_AccuracyFactor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82704), equipItem.ItemTypeId, equipItem.Star, equipItem);
			A_AccuracyOffset = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82708), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Stand_SpreadOffset = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82712), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Walk_SpreadOffset = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82716), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Jump_SpreadOffset = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82720), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Crouch_SpreadOffset = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82724), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Stand_SpreadFactor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82728), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Walk_SpreadFactor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82732), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Jump_SpreadFactor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82736), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Crouch_SpreadFactor = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82740), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Stand_SpreadMax = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82744), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Walk_SpreadMax = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82748), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Jump_SpreadMax = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82752), equipItem.ItemTypeId, equipItem.Star, equipItem);
			S_Crouch_SpreadMax = GetAccuracyPropertyIncludeHoles(ConstantTable.GetInt(82756), equipItem.ItemTypeId, equipItem.Star, equipItem);
		}
		else
		{
			A_Accuracy = ConstantTable.GetFloat(82760);
			A_MaxAccuracy = ConstantTable.GetFloat(82764);
			A_MinAccuracy = ConstantTable.GetFloat(82768);
			A_AccuracyDivisor = ConstantTable.GetFloat(82772);
			A_AccuracyFactor = ConstantTable.GetFloat(82776);
			A_AccuracyOffset = ConstantTable.GetFloat(82780);
			S_Stand_SpreadOffset = CastUtil.ParseFloat(row[StringTable.GetString(7322)], ConstantTable.GetFloat(82784));
			S_Walk_SpreadOffset = CastUtil.ParseFloat(row[StringTable.GetString(7414)], ConstantTable.GetFloat(82788));
			S_Jump_SpreadOffset = CastUtil.ParseFloat(row[StringTable.GetString(7502)], ConstantTable.GetFloat(82792));
			S_Crouch_SpreadOffset = CastUtil.ParseFloat(row[StringTable.GetString(7590)], ConstantTable.GetFloat(82796));
			S_Stand_SpreadFactor = CastUtil.ParseFloat(row[StringTable.GetString(7686)], ConstantTable.GetFloat(82800));
			S_Walk_SpreadFactor = CastUtil.ParseFloat(row[StringTable.GetString(7778)], ConstantTable.GetFloat(82804));
			S_Jump_SpreadFactor = CastUtil.ParseFloat(row[StringTable.GetString(7866)], ConstantTable.GetFloat(82808));
			S_Crouch_SpreadFactor = CastUtil.ParseFloat(row[StringTable.GetString(7954)], ConstantTable.GetFloat(82812));
			S_Stand_SpreadMax = CastUtil.ParseFloat(row[StringTable.GetString(8050)], ConstantTable.GetFloat(82816));
			S_Walk_SpreadMax = CastUtil.ParseFloat(row[StringTable.GetString(8130)], ConstantTable.GetFloat(82820));
			S_Jump_SpreadMax = CastUtil.ParseFloat(row[StringTable.GetString(8206)], ConstantTable.GetFloat(82824));
			S_Crouch_SpreadMax = CastUtil.ParseFloat(row[StringTable.GetString(8282)], ConstantTable.GetFloat(82828));
		}
		// The same choice for the B_ fields, made through GetRecoilPropertyIncludeHoles with its
		// own set of property ids.
		if (equipItem != null)
		{
			B_Stand_UpBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82832), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_LateralBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82836), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_UpModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82840), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_LateralModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82844), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_UpMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82848), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_UpMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82852), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_LateralMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82856), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_LateralMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82860), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Stand_ChangeDirProb = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82864), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_UpBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82868), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_LateralBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82872), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_UpModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82876), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_LateralModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82880), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_UpMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82884), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_UpMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82888), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_LateralMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82892), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_LateralMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82896), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Walk_ChangeDirProb = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82900), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_UpBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82904), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_LateralBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82908), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_UpModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82912), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_LateralModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82916), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_UpMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82920), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_UpMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82924), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_LateralMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82928), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_LateralMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82932), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Jump_ChangeDirProb = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82936), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_UpBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82940), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_LateralBase = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82944), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_UpModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82948), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_LateralModifier = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82952), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_UpMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82956), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_UpMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82960), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_LateralMax = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82964), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_LateralMaxView = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82968), equipItem.ItemTypeId, equipItem.Star, equipItem);
			B_Crouch_ChangeDirProb = GetRecoilPropertyIncludeHoles(ConstantTable.GetInt(82972), equipItem.ItemTypeId, equipItem.Star, equipItem);
		}
		else
		{
			B_Stand_UpBase = CastUtil.ParseFloat(row[StringTable.GetString(8366)], ConstantTable.GetFloat(82976));
			B_Stand_LateralBase = CastUtil.ParseFloat(row[StringTable.GetString(8418)], ConstantTable.GetFloat(82980));
			B_Stand_UpModifier = CastUtil.ParseFloat(row[StringTable.GetString(8490)], ConstantTable.GetFloat(82984));
			B_Stand_LateralModifier = CastUtil.ParseFloat(row[StringTable.GetString(8574)], ConstantTable.GetFloat(82988));
			B_Stand_UpMax = CastUtil.ParseFloat(row[StringTable.GetString(8678)], ConstantTable.GetFloat(82992));
			B_Stand_UpMaxView = CastUtil.ParseFloat(row[StringTable.GetString(8742)], ConstantTable.GetFloat(82996));
			B_Stand_LateralMax = CastUtil.ParseFloat(row[StringTable.GetString(8822)], ConstantTable.GetFloat(83000));
			B_Stand_LateralMaxView = CastUtil.ParseFloat(row[StringTable.GetString(8906)], ConstantTable.GetFloat(83004));
			B_Stand_ChangeDirProb = CastUtil.ParseFloat(row[StringTable.GetString(9006)], ConstantTable.GetFloat(83008));
			B_Walk_UpBase = CastUtil.ParseFloat(row[StringTable.GetString(9102)], ConstantTable.GetFloat(83012));
			B_Walk_LateralBase = CastUtil.ParseFloat(row[StringTable.GetString(9150)], ConstantTable.GetFloat(83016));
			B_Walk_UpModifier = CastUtil.ParseFloat(row[StringTable.GetString(9218)], ConstantTable.GetFloat(83020));
			B_Walk_LateralModifier = CastUtil.ParseFloat(row[StringTable.GetString(9298)], ConstantTable.GetFloat(83024));
			B_Walk_UpMax = CastUtil.ParseFloat(row[StringTable.GetString(9398)], ConstantTable.GetFloat(83028));
			B_Walk_UpMaxView = CastUtil.ParseFloat(row[StringTable.GetString(9458)], ConstantTable.GetFloat(83032));
			B_Walk_LateralMax = CastUtil.ParseFloat(row[StringTable.GetString(9534)], ConstantTable.GetFloat(83036));
			B_Walk_LateralMaxView = CastUtil.ParseFloat(row[StringTable.GetString(9614)], ConstantTable.GetFloat(83040));
			B_Walk_ChangeDirProb = CastUtil.ParseFloat(row[StringTable.GetString(9710)], ConstantTable.GetFloat(83044));
			B_Jump_UpBase = CastUtil.ParseFloat(row[StringTable.GetString(9802)], ConstantTable.GetFloat(83048));
			B_Jump_LateralBase = CastUtil.ParseFloat(row[StringTable.GetString(9850)], ConstantTable.GetFloat(83052));
			B_Jump_UpModifier = CastUtil.ParseFloat(row[StringTable.GetString(9918)], ConstantTable.GetFloat(83056));
			B_Jump_LateralModifier = CastUtil.ParseFloat(row[StringTable.GetString(9998)], ConstantTable.GetFloat(83060));
			B_Jump_UpMax = CastUtil.ParseFloat(row[StringTable.GetString(10098)], ConstantTable.GetFloat(83064));
			B_Jump_UpMaxView = CastUtil.ParseFloat(row[StringTable.GetString(10158)], ConstantTable.GetFloat(83068));
			B_Jump_LateralMax = CastUtil.ParseFloat(row[StringTable.GetString(10234)], ConstantTable.GetFloat(83072));
			B_Jump_LateralMaxView = CastUtil.ParseFloat(row[StringTable.GetString(10314)], ConstantTable.GetFloat(83076));
			B_Jump_ChangeDirProb = CastUtil.ParseFloat(row[StringTable.GetString(10410)], ConstantTable.GetFloat(83080));
			B_Crouch_UpBase = CastUtil.ParseFloat(row[StringTable.GetString(10502)], ConstantTable.GetFloat(83084));
			B_Crouch_LateralBase = CastUtil.ParseFloat(row[StringTable.GetString(10558)], ConstantTable.GetFloat(83088));
			B_Crouch_UpModifier = CastUtil.ParseFloat(row[StringTable.GetString(10634)], ConstantTable.GetFloat(83092));
			B_Crouch_LateralModifier = CastUtil.ParseFloat(row[StringTable.GetString(10722)], ConstantTable.GetFloat(83096));
			B_Crouch_UpMax = CastUtil.ParseFloat(row[StringTable.GetString(10830)], ConstantTable.GetFloat(83100));
			B_Crouch_UpMaxView = CastUtil.ParseFloat(row[StringTable.GetString(10898)], ConstantTable.GetFloat(83104));
			B_Crouch_LateralMax = CastUtil.ParseFloat(row[StringTable.GetString(10982)], ConstantTable.GetFloat(83108));
			B_Crouch_LateralMaxView = CastUtil.ParseFloat(row[StringTable.GetString(11070)], ConstantTable.GetFloat(83112));
			B_Crouch_ChangeDirProb = CastUtil.ParseFloat(row[StringTable.GetString(11174)], ConstantTable.GetFloat(83116));
		}
		// From here on, every field comes from the weapon row or the item row, whatever equipItem
		// holds.
		C_Stand_CrossHairSpread = CastUtil.ParseFloat(row[StringTable.GetString(58306)], ConstantTable.GetFloat(83120));
		C_Walk_CrossHairSpread = CastUtil.ParseFloat(row[StringTable.GetString(58349)], ConstantTable.GetFloat(83124));
		C_Jump_CrossHairSpread = CastUtil.ParseFloat(row[StringTable.GetString(58390)], ConstantTable.GetFloat(83128));
		C_Crouch_CrossHairSpread = CastUtil.ParseFloat(row[StringTable.GetString(58431)], ConstantTable.GetFloat(83132));
		C_CrossHairMaxSpread = CastUtil.ParseFloat(row[StringTable.GetString(58476)], ConstantTable.GetFloat(83136));
		C_CrossHairMinSpread = CastUtil.ParseFloat(row[StringTable.GetString(58513)], ConstantTable.GetFloat(83140));
		C_CrossHairMaxLength = CastUtil.ParseFloat(row[StringTable.GetString(58550)], ConstantTable.GetFloat(83144));
		C_CrossHairMinLength = CastUtil.ParseFloat(row[StringTable.GetString(58587)], ConstantTable.GetFloat(83148));
		C_CrossHairRaise = CastUtil.ParseFloat(row[StringTable.GetString(58624)], ConstantTable.GetFloat(83152));
		C_CrossHairDecay = CastUtil.ParseFloat(row[StringTable.GetString(58653)], ConstantTable.GetFloat(83156));
		WeapCriticalHitRate = CastUtil.ParseFloat(row[StringTable.GetString(58682)], ConstantTable.GetFloat(83160));
		WeapArmorDefeating = CastUtil.ParseInt(row[StringTable.GetString(58721)], ConstantTable.GetInt(83164));
		RefillRate = CastUtil.ParseInt(row[StringTable.GetString(58758)], ConstantTable.GetInt(83168));
		FireWidth = CastUtil.ParseInt(row[StringTable.GetString(58779)], ConstantTable.GetInt(83172));
		HitRecover = CastUtil.ParseFloat(row[StringTable.GetString(58798)], ConstantTable.GetFloat(83176));
		HideCrossHair = CastUtil.ParseInt(row[StringTable.GetString(58819)], ConstantTable.GetInt(83180));
		Property1 = CastUtil.ParseInt(row[StringTable.GetString(58846)], ConstantTable.GetInt(83184));
		Property2 = CastUtil.ParseInt(row[StringTable.GetString(58865)], ConstantTable.GetInt(83188));
		Property3 = CastUtil.ParseInt(row[StringTable.GetString(58884)], ConstantTable.GetInt(83192));
		EffectDelayTime = CastUtil.ParseFloat(row[StringTable.GetString(58903)], ConstantTable.GetFloat(83196));
		EffectDelayTime2 = CastUtil.ParseFloat(row[StringTable.GetString(58934)], ConstantTable.GetFloat(83200));
		PreFireTime = CastUtil.ParseFloat(row[StringTable.GetString(58967)], ConstantTable.GetFloat(83204));
		AutoFire = CastUtil.ParseInt(row[StringTable.GetString(58990)], ConstantTable.GetInt(83208));
		WeaponFOV2 = CastUtil.ParseFloat(row[StringTable.GetString(59007)], ConstantTable.GetFloat(83212));
		BurstFireCount = CastUtil.ParseInt(row[StringTable.GetString(59028)], ConstantTable.GetInt(83216));
		BurstShootInterval = CastUtil.ParseFloat(row[StringTable.GetString(59057)], ConstantTable.GetFloat(83220));
		PumpAm = CastUtil.ParseInt(row[StringTable.GetString(7199)], ConstantTable.GetInt(83224));
		PunchAngleDecaySpeed = CastUtil.ParseFloat(row[StringTable.GetString(59094)], ConstantTable.GetFloat(83228));
		// These two damage values come from the item row, not the weapon row.
		PropDamageA = CastUtil.ParseFloat(itemRow[StringTable.GetString(6656)], ConstantTable.GetFloat(83232));
		PropDamageB = CastUtil.ParseFloat(itemRow[StringTable.GetString(6675)], ConstantTable.GetFloat(83236));
	}

	/// <summary>
	/// Lays owner-specific stats over the static pass. Each branch that finds an owning item sets
	/// EquipLevel and then uses that item's gun getters or shot getters to replace Damage,
	/// ShootInterval and WeapCriticalHitRate, plus either the ammo fields or Range and FireWidth.
	/// Any field a branch does not touch keeps its LoadStaticData value.
	/// </summary>
	public void LoadDynamicData(ItemOwnerType ownerType)
	{
		// A zero type id skips everything, including the ShootIntervalUpFactor update at the end.
		if (ItemTypeId == 0)
		{
			return;
		}
		// The owner is compared as an int against constant-table values; an owner value that
		// matches no branch goes straight to the ShootIntervalUpFactor update.
		int owner = (int)ownerType;
		if (owner == ConstantTable.GetInt(83240))
		{
			// Player branch: the item is looked up in the player's inventory by this weapon's type
			// id. With no player data or no match, nothing changes and no error is logged.
			if (GameContext.GetPlayerData() != null)
			{
				EquipItem playerItem = GameContext.GetPlayerData().FindItemByTypeId((uint)ItemTypeId);
				if (playerItem != null)
				{
					// The level is stored encoded and is passed through SecureUInt.Decode before
					// use.
					EquipLevel = (int)SecureUInt.Decode(playerItem.Level);
					ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
					// Types inside a constant range get gun stats, including a new
					// CartridgeCapacity and MaxBulletCount values recomputed with the static
					// coefficients. One other type gets shot stats, which set Range and FireWidth
					// and leave ammo alone. Any other type only updates EquipLevel.
					if ((uint)weaponType >= (uint)ConstantTable.GetInt(83244) && (uint)weaponType <= (uint)ConstantTable.GetInt(83248))
					{
						Damage = playerItem.GetDamage();
						ShootInterval = playerItem.GetShootInterval();
						WeapCriticalHitRate = playerItem.GetCriticalHitRate();
						CartridgeCapacity = (int)playerItem.GetCartridgeCapacity();
						MaxBulletCount1 = CartridgeCapacity * MaxBulletCoef1;
						MaxBulletCount2 = CartridgeCapacity * MaxBulletCoef2;
						MaxBulletCount3 = CartridgeCapacity * MaxBulletCoef3;
						MaxBulletCount4 = CartridgeCapacity * MaxBulletCoef4;
						MaxBulletCount5 = CartridgeCapacity * MaxBulletCoef5;
						LoadDuration = playerItem.GetLoadDuration();
						RefillRate = (int)playerItem.GetRefillRate();
					}
					else if ((int)weaponType == ConstantTable.GetInt(83252))
					{
						Damage = playerItem.GetShotDamage();
						ShootInterval = playerItem.GetShotShootInterval();
						WeapCriticalHitRate = playerItem.GetShotCriticalHitRate();
						Range = playerItem.GetShotRange();
						FireWidth = playerItem.GetShotSpreadScope();
					}
				}
			}
		}
		else if (owner == ConstantTable.GetInt(83256) || owner == ConstantTable.GetInt(83260))
		{
			// These owners keep the statically loaded stats.
		}
		else if (owner == ConstantTable.GetInt(83264))
		{
			EquipItem petItem = null;
			// Pet branch: the search runs only when the cache exists and reports equipped data,
			// and it takes the first entry in Drops whose type id matches this weapon.
			BossCache petCache = GameBase.GamePlay.Instance.GamePlayDBCache.PetDBCache;
			if (petCache != null)
			{
				if (petCache.HasEquippedData())
				{
					EquipItem[] drops = petCache.Drops;
					for (int index = ConstantTable.GetInt(83268); index < drops.Length; index += ConstantTable.GetInt(83272))
					{
						EquipItem candidate = drops[index];
						if ((int)candidate.ItemTypeId == ItemTypeId)
						{
							petItem = candidate;
							break;
						}
					}
				}
			}
			if (petItem != null)
			{
				EquipLevel = (int)SecureUInt.Decode(petItem.Level);
				ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
				if ((uint)weaponType >= (uint)ConstantTable.GetInt(83276) && (uint)weaponType <= (uint)ConstantTable.GetInt(83280))
				{
					// Pet gun damage is scaled by the cache's SpawnDelay and then raised by the
					// player level divided by a constant. Both operands of that division are
					// integers, so it truncates: a level of 25 with a divisor of 10 adds 2.
					Damage = petItem.GetDamage() * petCache.SpawnDelay + GameContext.GetPlayerData().GetLevel() / (uint)ConstantTable.GetInt(83284);
					ShootInterval = petItem.GetShootInterval();
					WeapCriticalHitRate = petItem.GetCriticalHitRate();
					CartridgeCapacity = (int)petItem.GetCartridgeCapacity();
					MaxBulletCount1 = CartridgeCapacity * MaxBulletCoef1;
					MaxBulletCount2 = CartridgeCapacity * MaxBulletCoef2;
					MaxBulletCount3 = CartridgeCapacity * MaxBulletCoef3;
					MaxBulletCount4 = CartridgeCapacity * MaxBulletCoef4;
					MaxBulletCount5 = CartridgeCapacity * MaxBulletCoef5;
					LoadDuration = petItem.GetLoadDuration();
					RefillRate = (int)petItem.GetRefillRate();
				}
				else if ((int)weaponType == ConstantTable.GetInt(83288))
				{
					// The shot variant scales damage by SpawnDelay but adds no level bonus.
					Damage = petItem.GetShotDamage() * petCache.SpawnDelay;
					ShootInterval = petItem.GetShotShootInterval();
					WeapCriticalHitRate = petItem.GetShotCriticalHitRate();
					Range = petItem.GetShotRange();
					FireWidth = petItem.GetShotSpreadScope();
				}
			}
			else
			{
				// When no pet item is found, the type id is logged and the static stats stay in
				// place.
				UnityEngine.Debug.LogError(StringTable.GetString(59135) + ItemTypeId);
			}
		}
		else if (owner == ConstantTable.GetInt(83292) || owner == ConstantTable.GetInt(83296) || owner == ConstantTable.GetInt(83300) || owner == ConstantTable.GetInt(83304) || owner == ConstantTable.GetInt(83308))
		{
			// Mercenary branch: the owner value picks one slot at a constant index in
			// ZhuLiDBCacheGroup or BuddyZhuliDBCacheGroup. A slot that has a mercenary supplies
			// both the mercenary (Equipment) and the item whose level and stats are used
			// (PrimaryAffix).
			EquipmentItem mercenary = null;
			EquipItem mercenaryItem = null;
			EquipSlotData slot = null;
			if (owner == ConstantTable.GetInt(83312))
			{
				slot = GameBase.GamePlay.Instance.GamePlayDBCache.ZhuLiDBCacheGroup[ConstantTable.GetInt(83316)];
			}
			else if (owner == ConstantTable.GetInt(83320))
			{
				slot = GameBase.GamePlay.Instance.GamePlayDBCache.ZhuLiDBCacheGroup[ConstantTable.GetInt(83324)];
			}
			else if (owner == ConstantTable.GetInt(83328))
			{
				slot = GameBase.GamePlay.Instance.GamePlayDBCache.ZhuLiDBCacheGroup[ConstantTable.GetInt(83332)];
			}
			else if (owner == ConstantTable.GetInt(83336))
			{
				slot = GameBase.GamePlay.Instance.GamePlayDBCache.BuddyZhuliDBCacheGroup[ConstantTable.GetInt(83340)];
			}
			else if (owner == ConstantTable.GetInt(83344))
			{
				slot = GameBase.GamePlay.Instance.GamePlayDBCache.BuddyZhuliDBCacheGroup[ConstantTable.GetInt(83348)];
			}
			if (slot != null)
			{
				if (slot.HasMercenary())
				{
					mercenary = slot.Equipment;
					mercenaryItem = slot.PrimaryAffix;
				}
			}
			if (mercenaryItem != null)
			{
				EquipLevel = (int)SecureUInt.Decode(mercenaryItem.Level);
				ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
				if ((uint)weaponType >= (uint)ConstantTable.GetInt(83352) && (uint)weaponType <= (uint)ConstantTable.GetInt(83356))
				{
					Damage = mercenaryItem.GetDamage();
					ShootInterval = mercenaryItem.GetShootInterval();
					WeapCriticalHitRate = mercenaryItem.GetCriticalHitRate();
					CartridgeCapacity = (int)mercenaryItem.GetCartridgeCapacity();
					MaxBulletCount1 = CartridgeCapacity * MaxBulletCoef1;
					MaxBulletCount2 = CartridgeCapacity * MaxBulletCoef2;
					MaxBulletCount3 = CartridgeCapacity * MaxBulletCoef3;
					MaxBulletCount4 = CartridgeCapacity * MaxBulletCoef4;
					MaxBulletCount5 = CartridgeCapacity * MaxBulletCoef5;
					LoadDuration = mercenaryItem.GetLoadDuration();
					RefillRate = (int)mercenaryItem.GetRefillRate();
				}
				else if ((int)weaponType == ConstantTable.GetInt(83360))
				{
					Damage = mercenaryItem.GetShotDamage();
					ShootInterval = mercenaryItem.GetShotShootInterval();
					WeapCriticalHitRate = mercenaryItem.GetShotCriticalHitRate();
					Range = mercenaryItem.GetShotRange();
					FireWidth = mercenaryItem.GetShotSpreadScope();
				}
			}
			else
			{
				UnityEngine.Debug.LogError(StringTable.GetString(59299) + ItemTypeId);
			}
			// The skill multipliers run after the item stats, and they also run when no item was
			// found; in that case they scale the static Damage.
			if (mercenary != null)
			{
				// The array length comes from the constant table, but only two slots are filled;
				// any other slot stays null and is skipped.
				MercenarySkillInfo.SkillItem[] skills = new MercenarySkillInfo.SkillItem[ConstantTable.GetInt(83364)];
				skills[ConstantTable.GetInt(83368)] = mercenary.GetFirstSkill();
				skills[ConstantTable.GetInt(83372)] = mercenary.GetSecondSkill();
				for (int index = ConstantTable.GetInt(83376); index < skills.Length; index += ConstantTable.GetInt(83416))
				{
					MercenarySkillInfo.SkillItem skill = skills[index];
					if (skill == null)
					{
						continue;
					}
					int skillType = (int)skill.type;
					// Only skill types inside a constant range affect damage. Each listed type
					// maps to one favoured item type, and a type that matches none of the listed
					// values leaves favouredType equal to weaponType, so the first parameter
					// applies. Multipliers compound across skills: 100 damage times 1.2 and then
					// 1.1 ends at 132.
					if (skillType >= ConstantTable.GetInt(83380) && skillType < ConstantTable.GetInt(83384))
					{
						ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
						ItemType favouredType = weaponType;
						if (skillType == 0)
						{
							favouredType = (ItemType)ConstantTable.GetInt(83388);
						}
						else if (skillType == ConstantTable.GetInt(83392))
						{
							favouredType = (ItemType)ConstantTable.GetInt(83396);
						}
						else if (skillType == ConstantTable.GetInt(83400))
						{
							favouredType = (ItemType)ConstantTable.GetInt(83404);
						}
						else if (skillType == ConstantTable.GetInt(83408))
						{
							favouredType = (ItemType)ConstantTable.GetInt(83412);
						}
						if (weaponType == favouredType)
						{
							Damage *= skill.GetParam1ByStar(mercenary.GetStarLevel());
						}
						else
						{
							Damage *= skill.GetParam2ByStar(mercenary.GetStarLevel());
						}
					}
				}
			}
		}
		else if (owner == ConstantTable.GetInt(83420) || owner == ConstantTable.GetInt(83424) || owner == ConstantTable.GetInt(83428) || owner == ConstantTable.GetInt(83432) || owner == ConstantTable.GetInt(83436) || owner == ConstantTable.GetInt(83440))
		{
			// Ally branch: the owner value minus a constant base indexes ManhunterDBCacheGroup, so
			// each owner value maps to the entry at its offset from that base.
			EquipItem allyItem = null;
			int allyIndex = owner - ConstantTable.GetInt(83444);
			GameAI.AIPerformer.PerformerEntry ally = GameBase.GamePlay.Instance.GamePlayDBCache.ManhunterDBCacheGroup[allyIndex];
			if (ally != null)
			{
				if (ally.HasEquipItem())
				{
					allyItem = ally.EquippedItem;
				}
			}
			// As in the other branches, a missing item is logged with the type id and leaves the
			// earlier stats unchanged.
			if (allyItem != null)
			{
				EquipLevel = (int)SecureUInt.Decode(allyItem.Level);
				ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
				if ((uint)weaponType >= (uint)ConstantTable.GetInt(83448) && (uint)weaponType <= (uint)ConstantTable.GetInt(83452))
				{
					Damage = allyItem.GetDamage();
					ShootInterval = allyItem.GetShootInterval();
					WeapCriticalHitRate = allyItem.GetCriticalHitRate();
					CartridgeCapacity = (int)allyItem.GetCartridgeCapacity();
					MaxBulletCount1 = CartridgeCapacity * MaxBulletCoef1;
					MaxBulletCount2 = CartridgeCapacity * MaxBulletCoef2;
					MaxBulletCount3 = CartridgeCapacity * MaxBulletCoef3;
					MaxBulletCount4 = CartridgeCapacity * MaxBulletCoef4;
					MaxBulletCount5 = CartridgeCapacity * MaxBulletCoef5;
					LoadDuration = allyItem.GetLoadDuration();
					RefillRate = (int)allyItem.GetRefillRate();
				}
				else if ((int)weaponType == ConstantTable.GetInt(83456))
				{
					Damage = allyItem.GetShotDamage();
					ShootInterval = allyItem.GetShotShootInterval();
					WeapCriticalHitRate = allyItem.GetShotCriticalHitRate();
					Range = allyItem.GetShotRange();
					FireWidth = allyItem.GetShotSpreadScope();
				}
			}
			else
			{
				UnityEngine.Debug.LogError(StringTable.GetString(59459) + ItemTypeId);
			}
		}
		// The key is rebuilt and the table's base shoot interval read again, because ShootInterval
		// may now hold an owner's value. A missing row returns and leaves ShootIntervalUpFactor as
		// it was.
		int weaponKey = ItemTypeId * ConstantTable.GetInt(83460) + Star * ConstantTable.GetInt(83464);
		CSVTable weaponTable = CSVTableBundle.Load(StringTable.GetString(7006));
		if (!weaponTable.IsExistKey(weaponKey))
		{
			return;
		}
		float baseShootInterval = CastUtil.ParseFloat(weaponTable[weaponKey][StringTable.GetString(57949)], ConstantTable.GetFloat(83468));
		// Example: an owner interval of 0.09 against a base of 0.1 gives 0.9. A base that is not
		// above the constant threshold falls back to a constant instead of dividing.
		if (baseShootInterval > ConstantTable.GetFloat(83472))
		{
			ShootIntervalUpFactor = ShootInterval / baseShootInterval;
		}
		else
		{
			ShootIntervalUpFactor = ConstantTable.GetFloat(83476);
		}
	}

	/// <summary>
	/// Scans every equip data row and keeps those with the given type and star. Each kept row adds
	/// level times delta plus base for the property id. The level is the item's decoded Level for
	/// rows with Hole 0 and the matching HoleLevels entry for other rows. Example: Level 5, delta 2
	/// and base 10 on hole 0, plus hole level 3, delta 1 and base 4, add 20 + 7 = 27 to the
	/// starting constant. With no matching rows, the starting constant alone is returned.
	/// </summary>
	public float GetAccuracyPropertyIncludeHoles(int accuracyPropertyId, uint itemTypeId, uint star, EquipItem item)
	{
		float total = ConstantTable.GetFloat(83480);
		foreach (CSVData.ItemEquipData data in CSVData.ItemEquipCsv.Instance.DataById.Values)
		{
			if (data.ItemTypeId != itemTypeId || data.Star != star)
			{
				continue;
			}
			if (data.Hole == 0)
			{
				total += SecureUInt.Decode(item.Level) * data.AccuracyPropertyDelta[accuracyPropertyId] + data.AccuracyPropertyBase[accuracyPropertyId];
			}
			else
			{
				// HoleLevels is indexed by Hole minus a constant offset, so every hole number in
				// the matching rows must land inside that array.
				total += item.HoleLevels[data.Hole - ConstantTable.GetInt(83484)] * data.AccuracyPropertyDelta[accuracyPropertyId] + data.AccuracyPropertyBase[accuracyPropertyId];
			}
		}
		return total;
	}

	/// <summary>
	/// Same summation as GetAccuracyPropertyIncludeHoles, but over the recoil delta and base
	/// arrays, with its own starting constant and hole offset.
	/// </summary>
	public float GetRecoilPropertyIncludeHoles(int recoilPropertyId, uint itemTypeId, uint star, EquipItem item)
	{
		float total = ConstantTable.GetFloat(83488);
		foreach (CSVData.ItemEquipData data in CSVData.ItemEquipCsv.Instance.DataById.Values)
		{
			if (data.ItemTypeId != itemTypeId || data.Star != star)
			{
				continue;
			}
			if (data.Hole == 0)
			{
				total += SecureUInt.Decode(item.Level) * data.RecoilPropertyDelta[recoilPropertyId] + data.RecoilPropertyBase[recoilPropertyId];
			}
			else
			{
				total += item.HoleLevels[data.Hole - ConstantTable.GetInt(83492)] * data.RecoilPropertyDelta[recoilPropertyId] + data.RecoilPropertyBase[recoilPropertyId];
			}
		}
		return total;
	}

	/// <summary>
	/// A keyIndex of 1 to 4 picks MaxBulletCount2 to 5; 0, negatives and anything above 4 fall back
	/// to MaxBulletCount1. Counts 3 to 5 equal count 1 after loading, so only index 1 can return a
	/// different value.
	/// </summary>
	public int GetMaxBulletCount(int keyIndex)
	{
		switch (keyIndex)
		{
			case 1:
				return MaxBulletCount2;
			case 2:
				return MaxBulletCount3;
			case 3:
				return MaxBulletCount4;
			case 4:
				return MaxBulletCount5;
			default:
				return MaxBulletCount1;
		}
	}

	/// <summary>
	/// Classifies the parsed item type against two constant bounds. At or above the lower bound,
	/// the result is whether the above-upper-bound test, taken as 1 or 0, equals a third constant.
	/// Below the lower bound, the result depends only on whether a fourth constant is non-zero.
	/// </summary>
	public bool IsMainWeapon()
	{
		ItemType weaponType = ItemTypeUtil.ParseItemType(ItemTypeId);
		if ((uint)weaponType >= (uint)ConstantTable.GetInt(83496))
		{
			bool aboveEnd = (uint)weaponType > (uint)ConstantTable.GetInt(83500);
			return (aboveEnd ? 1 : 0) == ConstantTable.GetInt(83504);
		}
		return ConstantTable.GetInt(83508) != 0;
	}
}
