using UISystem;

/// <summary>
/// The widgets of the SpecialArmorBuyPanel window's prefab.
/// </summary>
public class SpecialArmorBuyBhvr : UIBehavior
{
	/// <summary>The buy buttons, one for each coin the piece is rented for (SpecialArmorBuyPanel.Buy).</summary>
	public enum GroupKey
	{
		OnBuyByGold,
		OnBuyByTicket,
	}

	/// <summary>The special armour buy window's Bhvr.</summary>
	public static SpecialArmorBuyBhvr Instance
	{
	    get { return Gameplay.BehaviourLocator<Gameplay.SpecialArmorBuyPanel, SpecialArmorBuyBhvr>.GetInstance().GetBhvr(); }
	}

	/// <summary>Opens the buy window on the armour piece.</summary>
	public void BuyArmor(Gameplay.EquipItem equip)
	{
	    Gameplay.BehaviourLocator<Gameplay.SpecialArmorBuyPanel, SpecialArmorBuyBhvr>.GetInstance().BuyArmor(equip);
	}
}
