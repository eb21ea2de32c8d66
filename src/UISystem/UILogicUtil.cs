/*
 * Static helpers that turn game values into sprite names, display text, colors and power totals
 * for the UI. Currency types, item grades or equip stars, part holes and time spans each map
 * through fixed branches. Where no branch matches, the result is string.Empty or a first-tier
 * default. Several methods read ClientDef.ChannelRegion and format differently when it equals
 * ERegionType.正式服. Methods taking a ULid first reduce it to a type id; equipment is then ranked by
 * star count and every other item by the Grade in its ItemBaseCsv row.
 */
using CSVData;
using Gameplay;
using UnityEngine;
using ERegionType = ClientDef.ChannelRegionCode;

namespace UISystem
{
	public static class UILogicUtil
	{
		/// <summary>
		/// Any coin family not listed here yields string.Empty.
		/// </summary>
		public static string GetGameCurrencyTypeString(ECoinFamily currencyType)
		{
			if (currencyType == ECoinFamily.Gold)
			{
				return "ui_medium_icon_yinbi";
			}
			if (currencyType == ECoinFamily.Diamond)
			{
				return "public_gouyushiliang";
			}
			if (currencyType == ECoinFamily.HonorCoin)
			{
				return "huiyuan_Linghunfanjing";
			}
			if (currencyType == ECoinFamily.ArenaCoin)
			{
				return "huiyuan_Jingjichangjifen";
			}
			return string.Empty;
		}

		/// <summary>
		/// num is the new-to-old ratio, left at 0 when either price is zero or negative. For
		/// example, 80 over 100 gives 0.8. Under ERegionType.正式服 that becomes 80, a multiple of 10,
		/// so 8 is formatted. 75 over 100 gives 75, not a multiple of 10, so the percent branch is
		/// taken. Other regions format 1 - num instead, here 0.2 or 0.25.
		/// </summary>
		public static string GetDiscountString(float newPrice, float oldPrice)
		{
			float num = 0f;
			if ((newPrice > 0f) && (oldPrice > 0f))
			{
				num = newPrice / oldPrice;
			}
			if (ClientDef.ChannelRegion == ERegionType.正式服)
			{
				// The cast truncates rather than rounds, so a ratio of 0.799 gives 79 and takes
				// the percent branch.
				int num2 = (int)(100f * num);
				if (num2 % 10 == 0)
				{
					return string.Format("ui_medium_shop_zhekou", num2 / 10);
				}
				return string.Format("{0}%丂", num2 / 1);
			}
			return string.Format("ui_medium_shop_zhekou", 1f - num);
		}

		public static string GetDayCountString(int dayCount)
		{
			if (ClientDef.ChannelRegion == ERegionType.正式服)
			{
				return string.Format("{0}亸", dayCount);
			}
			// Outside ERegionType.正式服, only exactly 1 takes the singular word, so 0 and negative
			// counts get the plural; the next three methods follow the same rule.
			if (dayCount == 1)
			{
				return string.Format("{0}day", dayCount);
			}
			return string.Format("{0}days", dayCount);
		}

		public static string GetHourCountString(int hourCount)
		{
			if (ClientDef.ChannelRegion == ERegionType.正式服)
			{
				return string.Format("{0}亼", hourCount);
			}
			if (hourCount == 1)
			{
				return string.Format("{0}hour", hourCount);
			}
			return string.Format("{0}hours", hourCount);
		}

		public static string GetMinuteCountString(int minuteCount)
		{
			if (ClientDef.ChannelRegion == ERegionType.正式服)
			{
				return string.Format("{0}亶", minuteCount);
			}
			if (minuteCount == 1)
			{
				return string.Format("{0}minute", minuteCount);
			}
			return string.Format("{0}minutes", minuteCount);
		}

		public static string GetSecondCountString(int secondCount)
		{
			if (ClientDef.ChannelRegion == ERegionType.正式服)
			{
				return string.Format("{0}兠", secondCount);
			}
			if (secondCount == 1)
			{
				return string.Format("{0}second", secondCount);
			}
			return string.Format("{0}seconds", secondCount);
		}

		/// <summary>
		/// Returns only the largest nonzero unit, truncated. 90061 seconds splits into 1 day, 1
		/// hour, 1 minute and 1 second and returns the day count. 3700 returns 1 hour, and 59
		/// returns 59 seconds. Zero or negative input gives string.Empty.
		/// </summary>
		public static string GetEquipLeftTimeString(int deltaUnixTime)
		{
			if (deltaUnixTime <= 0)
			{
				return string.Empty;
			}
			int num = deltaUnixTime / 86400;
			int num2 = deltaUnixTime % 86400 / 3600;
			int num3 = deltaUnixTime % 86400 % 3600 / 60;
			// Seconds left after removing whole minutes, hours and days; 0x15180 is the same 86400
			// used for days above.
			int num4 = deltaUnixTime - (num3 * 60) - (num2 * 3600) - (num * 0x15180);
			if (num >= 1)
			{
				return num + StaticText.LoadString(StaticText.TextType.Day);
			}
			if (num2 >= 1)
			{
				return num2 + StaticText.LoadString(StaticText.TextType.Hour);
			}
			if (num3 >= 1)
			{
				return num3 + StaticText.LoadString(StaticText.TextType.Minute);
			}
			return num4 + StaticText.LoadString(StaticText.TextType.Second);
		}

		public static string GetEquipStarIconString(uint starLevel)
		{
			// Stars 1 to 7 get their own icon, any higher count is capped at the 7-star icon, and
			// 0 yields string.Empty.
			if ((starLevel >= 1) && (starLevel <= 7))
			{
				return string.Format("ui_tubiao_Star{0}", starLevel);
			}
			if (starLevel > 7)
			{
				return string.Format("ui_tubiao_Star{0}", 7);
			}
			return string.Empty;
		}

		public static string GetItemNameString(uint itemTypeId)
		{
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(itemTypeId);
			if (dataByKey != null)
			{
				return dataByKey.GetName();
			}
			return string.Empty;
		}

		public static string GetItemIconString(uint itemTypeId)
		{
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(itemTypeId);
			if (dataByKey != null)
			{
				return dataByKey.iconAtlasPath;
			}
			return string.Empty;
		}

		public static string GetItemGradeIconString(uint itemTypeId)
		{
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(itemTypeId);
			if (dataByKey != null)
			{
				return dataByKey.GetItemQuality();
			}
			return string.Empty;
		}

		/// <summary>
		/// Equipment is colored by star count: 1, 2, 3 to 5 and 6 to 8 each map to one color. Other
		/// items use their base Grade 1 to 4. Every other value, including a missing row, falls
		/// back to (255, 152, 0), so a non-equip Grade 5 shares the fallback.
		/// </summary>
		public static Color32 GetItemColor(uint itemULId)
		{
			// The class test and table lookup use the type id, while the star count is read from
			// the full ULid.
			uint num = ItemTypeUtil.ItemULidToTypeId(itemULId);
			if (ItemTypeUtil.ParseItemClass(num) == EItemClass.Item_Equip)
			{
				uint starByItemULid = ItemTypeUtil.GetStarByItemULid(itemULId);
				switch (starByItemULid)
				{
				case 1:
					return new Color32(0xff, 0xff, 0xff, 0xff);
				case 2:
					return new Color32(0x12, 0x72, 0, 0xff);
				case 3:
				case 4:
				case 5:
					return new Color32(6, 0x49, 0xb7, 0xff);
				case 6:
				case 7:
				case 8:
					return new Color32(0xa2, 0, 0xce, 0xff);
				}
				return new Color32(0xff, 0x98, 0, 0xff);
			}
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(num);
			if (dataByKey != null)
			{
				switch (dataByKey.Grade)
				{
				case 1:
					return new Color32(0xff, 0xff, 0xff, 0xff);
				case 2:
					return new Color32(0x12, 0x72, 0, 0xff);
				case 3:
					return new Color32(6, 0x49, 0xb7, 0xff);
				case 4:
					return new Color32(0xa2, 0, 0xce, 0xff);
				}
				return new Color32(0xff, 0x98, 0, 0xff);
			}
			return new Color32(0xff, 0x98, 0, 0xff);
		}

		/// <summary>
		/// Same branching as GetItemColor, but a non-equip Grade 5 gets its own fifth frame, while
		/// equipment stops at the fourth. Unmatched stars or grades and a missing row all fall back
		/// to the first-tier frame.
		/// </summary>
		public static string GetItemBackIconString_Square(uint itemULId)
		{
			uint num = ItemTypeUtil.ItemULidToTypeId(itemULId);
			if (ItemTypeUtil.ParseItemClass(num) == EItemClass.Item_Equip)
			{
				uint starByItemULid = ItemTypeUtil.GetStarByItemULid(itemULId);
				switch (starByItemULid)
				{
				case 1:
					return "DQTF_1_n";
				case 2:
					return "DQTF_2_n";
				case 3:
				case 4:
				case 5:
					return "DQTF_3_n";
				case 6:
				case 7:
				case 8:
					return "DQTF_4_n";
				}
				return "DQTF_1_n";
			}
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(num);
			if (dataByKey != null)
			{
				switch (dataByKey.Grade)
				{
				case 1:
					return "DQTF_1_n";
				case 2:
					return "DQTF_2_n";
				case 3:
					return "DQTF_3_n";
				case 4:
					return "DQTF_4_n";
				case 5:
					return "DQTF_5_n";
				}
				return "DQTF_1_n";
			}
			return "DQTF_1_n";
		}

		/// <summary>
		/// Label-shaped background using the same tiering as the square frame; the fallback is the
		/// first-tier sprite.
		/// </summary>
		public static string GetItemBackIconString_Rectangle(uint itemULId)
		{
			uint num = ItemTypeUtil.ItemULidToTypeId(itemULId);
			if (ItemTypeUtil.ParseItemClass(num) == EItemClass.Item_Equip)
			{
				uint starByItemULid = ItemTypeUtil.GetStarByItemULid(itemULId);
				switch (starByItemULid)
				{
				case 1:
					return "DK_biaoqian_BAI";
				case 2:
					return "DK_biaoqian_LV";
				case 3:
				case 4:
				case 5:
					return "DK_biaoqian_LAN";
				case 6:
				case 7:
				case 8:
					return "DK_biaoqian_ZI";
				}
				return "DK_biaoqian_BAI";
			}
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(num);
			if (dataByKey != null)
			{
				switch (dataByKey.Grade)
				{
				case 1:
					return "DK_biaoqian_BAI";
				case 2:
					return "DK_biaoqian_LV";
				case 3:
					return "DK_biaoqian_LAN";
				case 4:
					return "DK_biaoqian_ZI";
				case 5:
					return "DK_biaoqian_CHENG";
				}
				return "DK_biaoqian_BAI";
			}
			return "DK_biaoqian_BAI";
		}

		/// <summary>
		/// Name-bar background with the same tiering; only a non-equip Grade 5 reaches the fifth
		/// sprite.
		/// </summary>
		public static string GetItemBackIconString_Horizontal(uint itemULId)
		{
			uint num = ItemTypeUtil.ItemULidToTypeId(itemULId);
			if (ItemTypeUtil.ParseItemClass(num) == EItemClass.Item_Equip)
			{
				uint starByItemULid = ItemTypeUtil.GetStarByItemULid(itemULId);
				switch (starByItemULid)
				{
				case 1:
					return "WP_mingcheng_white";
				case 2:
					return "WP_mingcheng_lv";
				case 3:
				case 4:
				case 5:
					return "WP_mingcheng_lan";
				case 6:
				case 7:
				case 8:
					return "WP_mingcheng_zi";
				}
				return "WP_mingcheng_white";
			}
			ItemBaseData dataByKey = ItemBaseCsv.Instance.GetItemData(num);
			if (dataByKey != null)
			{
				switch (dataByKey.Grade)
				{
				case 1:
					return "WP_mingcheng_white";
				case 2:
					return "WP_mingcheng_lv";
				case 3:
					return "WP_mingcheng_lan";
				case 4:
					return "WP_mingcheng_zi";
				case 5:
					return "WP_mingcheng_cheng";
				}
				return "WP_mingcheng_white";
			}
			return "WP_mingcheng_white";
		}

		/// <summary>
		/// Picks a name by type group and hole index 0 to 4. The equip range test relies on
		/// ItemType enum order from Item_Equip_Weapon to Item_Equip_Belt. Item_Soul returns
		/// string.Empty for every hole, as does any hole above 4 or any type outside these groups.
		/// </summary>
		public static string GetEquipPartName(uint itemTypeId, uint holeId)
		{
			ItemType type = ItemTypeUtil.ParseItemType(itemTypeId);
			if ((type >= ItemType.Item_Equip_Weapon) && (type <= ItemType.Item_Equip_Belt))
			{
				switch (holeId)
				{
				case 0:
					return StaticText.LoadString(StaticText.TextType.PartType_Equip_Weapon);
				case 1:
					return StaticText.LoadString(StaticText.TextType.PartType_Equip_Helm);
				case 2:
					return StaticText.LoadString(StaticText.TextType.PartType_Equip_Clothes);
				case 3:
					return StaticText.LoadString(StaticText.TextType.PartType_Equip_Glove);
				case 4:
					return StaticText.LoadString(StaticText.TextType.PartType_Equip_Belt);
				}
				return string.Empty;
			}
			if (type == ItemType.Item_Soul)
			{
				switch (holeId)
				{
				case 0:
					return string.Empty;
				case 1:
					return string.Empty;
				case 2:
					return string.Empty;
				case 3:
					return string.Empty;
				case 4:
					return string.Empty;
				}
				return string.Empty;
			}
			if (type == ItemType.Item_Punch)
			{
				switch (holeId)
				{
				case 0:
					return StaticText.LoadString(StaticText.TextType.PartType_Gem_Red);
				case 1:
					return StaticText.LoadString(StaticText.TextType.PartType_Gem_Blue);
				case 2:
					return StaticText.LoadString(StaticText.TextType.PartType_Gem_Yellow);
				case 3:
					return StaticText.LoadString(StaticText.TextType.PartType_Gem_Purple);
				case 4:
					return StaticText.LoadString(StaticText.TextType.PartType_Gem_Green);
				}
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Icon counterpart of GetEquipPartName. It adds the Item_Soul_Color_1 to Item_Soul_Color_5
		/// range, checked before plain Item_Soul, which still yields string.Empty for every hole.
		/// </summary>
		public static string GetEquipPartIconString(uint itemTypeId, uint holeId)
		{
			ItemType type = ItemTypeUtil.ParseItemType(itemTypeId);
			if ((type >= ItemType.Item_Equip_Weapon) && (type <= ItemType.Item_Equip_Belt))
			{
				switch (holeId)
				{
				case 0:
					return "Equip_type_sword";
				case 1:
					return "Equip_type_helmet";
				case 2:
					return "Equip_type_dress";
				case 3:
					return "Equip_type_gloves";
				case 4:
					return "Equip_type_belt";
				}
				return string.Empty;
			}
			if ((type >= ItemType.Item_Soul_Color_1) && (type <= ItemType.Item_Soul_Color_5))
			{
				switch (holeId)
				{
				case 0:
					return "hunpo_hongse";
				case 1:
					return "hunpo_lvse";
				case 2:
					return "hunpo_lanse";
				case 3:
					return "hunpo_zise";
				case 4:
					return "hunpo_huangse";
				}
				return string.Empty;
			}
			if (type == ItemType.Item_Soul)
			{
				switch (holeId)
				{
				case 0:
					return string.Empty;
				case 1:
					return string.Empty;
				case 2:
					return string.Empty;
				case 3:
					return string.Empty;
				case 4:
					return string.Empty;
				}
				return string.Empty;
			}
			if (type == ItemType.Item_Punch)
			{
				switch (holeId)
				{
				case 0:
					return "Baoshi_red";
				case 1:
					return "Baoshi_blue";
				case 2:
					return "Baoshi_yellow";
				case 3:
					return "Baoshi_pink";
				case 4:
					return "Baoshi_green";
				}
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Sums the per-hole full power over holes 0 to 4 of one equip type id.
		/// </summary>
		private static float _GetFullPower(uint itemTypeId)
		{
			float num = 0f;
			for (int i = 0; i < 5; i++)
			{
				num += ItemEquipCsv.Instance.GetFullPowerByHole(itemTypeId, i);
			}
			return num;
		}

		/// <summary>
		/// Types from Item_Mercenary_Warrior to Item_Mercenary_Assasin are scored by the default
		/// armor type id in their MercenaryInfoCsv row; any other id is summed directly.
		/// </summary>
		public static float GetFullPower(uint itemTypeId)
		{
			ItemType type = ItemTypeUtil.ParseItemType(itemTypeId);
			if ((type >= ItemType.Item_Mercenary_Warrior) && (type <= ItemType.Item_Mercenary_Assasin))
			{
				MercenaryInfoCsv.MercenaryInfo info = MercenaryInfoCsv.Instance.GetMercenaryDataByTid(itemTypeId);
				return _GetFullPower(info.DefautArmorTypeId);
			}
			return _GetFullPower(itemTypeId);
		}
	}
}
