/*
 * Derives a character's static stats from CSV data and writes them back into the given
 * CharPropertyStatic. Appearance ids come from the Character_Type_Detail row of AppearanceTypeId,
 * and base speed comes from the Character_Growing_System row of CharLevel. Armor stats come from
 * ItemEquipCsv, summed by GetArmorProperty over seven GetHoleProperty lookups. ArmorBaseId,
 * AppearanceTypeId and CharLevel must be set before LoadStaticData runs, because every lookup is
 * keyed on them.
 */
using Gameplay;
using ShareCode.AC;

namespace NetGame.Data
{
	public class CharPropertyStaticLoader
	{
		public CharPropertyStaticLoader()
		{
		}
		/// <summary>
		/// Mutates mCPropertyStatic in place; the six id fields and BaseSpeed are set on every
		/// call, the armor fields only when the equip entry exists.
		/// </summary>
		public static void LoadStaticData(CharPropertyStatic mCPropertyStatic)
		{
			EquipBaseId armorBaseId = mCPropertyStatic.ArmorBaseId;
			int appearanceTypeId = mCPropertyStatic.AppearanceTypeId;
			CSVTable cSVTable = CSVTableBundle.Load("Character_Type_Detail");
			CSVTable.RowData rowData = cSVTable[appearanceTypeId];
			mCPropertyStatic.BodyShapeId = CastUtil.ParseInt(rowData["对应主体形象类表id"], ConstantTable.ayn(91364));
			mCPropertyStatic.SkinId1 = CastUtil.ParseInt(rowData["对应的肤色类表id_1"], ConstantTable.ayn(91368));
			mCPropertyStatic.SkinId2 = CastUtil.ParseInt(rowData["对应的肤色类表id_2"], ConstantTable.ayn(91372));
			mCPropertyStatic.ArmSkinId = CastUtil.ParseInt(rowData["对应的手臂肤色类表id"], ConstantTable.ayn(91376));
			mCPropertyStatic.SoundGroupId = CastUtil.ParseInt(rowData["对应的声音组id"], ConstantTable.ayn(91380));
			mCPropertyStatic.EffectGroupId = CastUtil.ParseInt(rowData["对应的特效组id"], ConstantTable.ayn(91384));
			CSVTable cSVTable2 = CSVTableBundle.Load("Character_Growing_System");
			mCPropertyStatic.BaseSpeed = CastUtil.ParseFloat(cSVTable2[mCPropertyStatic.CharLevel]["当前玩家等级对应的移动速度"], ConstantTable.nif(91388));
			// The equip entry is found by the armor's item type and star level and is only checked
			// for null, gating every armor stat below.
			var equipData = CSVData.ItemEquipCsv.Instance.GetEquipData((uint)armorBaseId.ItemTypeId, (uint)armorBaseId.StarLevel);
			// With no entry, MaxHp, Armor and the four factor fields keep whatever values they
			// already held.
			if (equipData != null)
			{
				// The (int) cast truncates the scaled armor sum toward zero before the base is
				// added: e.g. a base of 100 and a scaled sum of 12.7 give 112.
				mCPropertyStatic.MaxHp = equipData.PvpBaseValue + (int)(GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91392)) * ConstantTable.nif(91396));
				mCPropertyStatic.Armor = GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91400));
				mCPropertyStatic.CriticalHitRate = GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91404));
				mCPropertyStatic.AddReloadSpeedFactor = GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91408));
				mCPropertyStatic.AddSpeedFactor = GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91412));
				mCPropertyStatic.AddPropCoolDownFactor = GetArmorProperty(mCPropertyStatic, ConstantTable.ayn(91416));
			}
		}
		/// <summary>
		/// Sums seven lookups that all use the armor's StarLevel: one with ItemLevel and six with
		/// HoleLevel entries at ConstantTable indexes, each paired with its own hole constant;
		/// HoleLevel must be long enough for those indexes.
		/// </summary>
		public static float GetArmorProperty(CharPropertyStatic mCPropertyStatic, int _propertyId)
		{
			return GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.ItemLevel, (uint)ConstantTable.ayn(91420)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91424)], (uint)ConstantTable.ayn(91428)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91432)], (uint)ConstantTable.ayn(91436)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91440)], (uint)ConstantTable.ayn(91444)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91448)], (uint)ConstantTable.ayn(91452)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91456)], (uint)ConstantTable.ayn(91460)) + GetHoleProperty(mCPropertyStatic, _propertyId, (uint)mCPropertyStatic.ArmorBaseId.StarLevel, (uint)mCPropertyStatic.ArmorBaseId.HoleLevel[ConstantTable.ayn(91464)], (uint)ConstantTable.ayn(91468));
		}
		/// <summary>
		/// Forwards to ItemEquipCsv.GetProperty with the armor's ItemTypeId; ArmorBaseId is the
		/// only part of mCPropertyStatic it reads.
		/// </summary>
		public static float GetHoleProperty(CharPropertyStatic mCPropertyStatic, int propertyId, uint _star, uint _CurLevelIndex, uint _hole)
		{
			return CSVData.ItemEquipCsv.Instance.GetProperty(propertyId, (uint)mCPropertyStatic.ArmorBaseId.ItemTypeId, _star, _CurLevelIndex, _hole);
		}
	}
}
