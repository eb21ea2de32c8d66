/*
 * Describes a shop item with its prices and star data, and gathers its Coin, Money and Feats
 * amounts into CoinInfo entries. GetCoinsInfo clears the one shared coins list and refills it
 * through AddCoin, so every call returns the same list object. StarCount and PlusCount map the raw
 * Star value to a display count and a suffix string using ConstantTable ranges.
 */
using System.Collections.Generic;

using Gameplay;

public class ShopItemData
{
	public class CoinInfo
	{
		public ECoinFamily CoinType;

		public int Cost;

		public CoinInfo(ECoinFamily coinType, int cost)
		{
			CoinType = coinType;
			Cost = cost;
		}
	}

	public int Index;

	public uint ItemULid;

	public uint ItemTypeId;

	public uint Star;

	public uint Hole;

	public int ItemLevel;

	public int Count;

	public int Money;

	public int Coin;

	public int Feats;

	public uint Cost;

	public ECoinFamily CostType;

	public int MaxBuyNum;

	public string ADIconName;

	public ItemBaseData ItemData;

	public uint ItemGrede;

	private List<CoinInfo> coins;

	/// <summary>
	/// Creates the list before testing the amount, so the list exists after any call even when
	/// every amount is skipped.
	/// </summary>
	private void AddCoin(ECoinFamily coinType, int cost)
	{
		if (coins == null)
		{
			coins = new List<CoinInfo>();
		}
		if (cost > ConstantTable.GetInt(150652))
		{
			coins.Add(new CoinInfo(coinType, cost));
		}
	}

	public List<CoinInfo> GetCoinsInfo()
	{
		if (coins != null)
		{
			coins.Clear();
		}
		// The call order sets the list order: Coin, then Money, then Feats.
		AddCoin((ECoinFamily)ConstantTable.GetInt(150656), Coin);
		AddCoin((ECoinFamily)ConstantTable.GetInt(150660), Money);
		AddCoin((ECoinFamily)ConstantTable.GetInt(150664), Feats);
		return coins;
	}

	public uint StarCount
	{
		get
		{
			if (Star <= (uint)ConstantTable.GetInt(150668))
			{
				return Star;
			}
			if (Star > (uint)ConstantTable.GetInt(150672) && Star < (uint)ConstantTable.GetInt(150676))
			{
				return (uint)ConstantTable.GetInt(150680);
			}
			if (Star >= (uint)ConstantTable.GetInt(150684) && Star <= (uint)ConstantTable.GetInt(150688))
			{
				return (uint)ConstantTable.GetInt(150692);
			}
			return (uint)ConstantTable.GetInt(150696);
		}
	}

	public string PlusCount
	{
		get
		{
			// When Star matches none of these four table values, the result is an empty string.
			if ((int)Star == ConstantTable.GetInt(150700) || (int)Star == ConstantTable.GetInt(150704))
			{
				return StringTable.GetString(2295);
			}
			if ((int)Star == ConstantTable.GetInt(150708) || (int)Star == ConstantTable.GetInt(150712))
			{
				return StringTable.GetString(2300);
			}
			return string.Empty;
		}
	}
}
