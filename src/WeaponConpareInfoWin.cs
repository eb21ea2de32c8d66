/*
 * Fills one side of an equipment compare panel with a weapon's name, icons, level, power, nine
 * stat labels, eight stat sliders and star or moon rank marks. SetEquipItem stores the item,
 * derives an upgraded copy as MaxEquip and shows the current values; ShowFullWeaponInfoLabel
 * switches to MaxEquip. In current mode each slider is a ratio to an upgraded copy. In full mode
 * the EquipCompareWindow's leftWin and rightWin are scaled against each other. Update pushes the
 * values into labels and sliders every frame.
 */
using Gameplay;
using UISystem;
using UnityEngine;

public class WeaponConpareInfoWin : MonoBehaviour
{
	public float Damage;

	public float FiringRate;

	public float Accurate;

	public float CirticalStrike;

	public float Penetrate;

	public float Clip;

	public float Reloading;

	public float NumberOfBullets;

	public float Regain;

	public UILabel DamageText;

	public UILabel FiringRateText;

	public UILabel AccurateText;

	public UILabel CirticalStrikeText;

	public UILabel PenetrateText;

	public UILabel ClipText;

	public UILabel ReloadingText;

	public UILabel NumberOfBulletsText;

	public UILabel RegainText;

	private float SliderDamageValue;

	private float SliderFiringRateValue;

	private float SliderAccruateValue;

	private float SliderCirticalStrikeValue;

	private float SliderPenetrateValue;

	private float SliderClipValue;

	private float SliderNumberOfBulletsValue;

	private float SliderRegainValue;

	public UISlider SliderDamage;

	public UISlider SliderFiringRate;

	public UISlider SliderAccruate;

	public UISlider SliderCirticalStrike;

	public UISlider SliderPenetrate;

	public UISlider SliderClip;

	public UISlider SliderNumberOfBullets;

	public UISlider SliderRegain;

	public UISprite weaponIcon;

	public UILabel weaponLevel;

	public UILabel WeaponName;

	public UILabel WeaponFirePower;

	public UISprite Grade;

	public UISprite Color;

	private bool IsMax;

	public GameObject StarObj;

	public GameObject MoonObj;

	public GameObject[] Stars;

	public GameObject[] Moons;

	private EquipItem Equip;

	private EquipItem MaxEquip;

	public UILabel SpeedStamp;

	public UILocalize SpeedTxt;

	public GameObject SpeedLimit;

	private float Speed;

	/// <summary>
	/// SpeedLimit is shown for item indexes up to 201003 and hidden above that.
	/// </summary>
	public void SetEquipItem(EquipItem ItemInfo)
	{
		Equip = ItemInfo;
		if (SpeedLimit != null)
		{
			if (Equip.itemIndex <= 201003)
			{
				SpeedLimit.SetActive(true);
			}
			else
			{
				SpeedLimit.SetActive(false);
			}
		}
		if (ItemInfo != null)
		{
			WeaponName.text = ItemInfo.itemData.GetName();
			if (weaponIcon != null)
			{
				UITools.FillSprite(weaponIcon, ItemInfo.itemData.icon);
			}
			UITools.FillSprite(Grade, ItemInfo.itemData.GetRankIcon());
		}
		// MaxEquip is this item raised by EquipItem.GetUpgradeMax to a level read from the
		// constant table; ShowFullWeaponInfoLabel displays it.
		MaxEquip = EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156068));
		ShowCurrentWeaponInfoLebal();
	}

	/// <summary>
	/// IsMax picks the slider branch in ShowValue, so it is set before ShowValue runs.
	/// </summary>
	public void ShowCurrentWeaponInfoLebal()
	{
		IsMax = false;
		ShowValue(Equip);
	}

	public void ShowFullWeaponInfoLabel()
	{
		IsMax = true;
		ShowValue(MaxEquip);
	}

	public void ShowValue(EquipItem ItemInfo)
	{
		// Update passes Speed to Mathf.Lerp, which clamps t to 0..1. Setting Speed far above 1
		// therefore shows every value in full on the next frame.
		Speed = 10000F;
		weaponLevel.text = ItemInfo.GetStrenLevel().ToString();
		WeaponFirePower.text = ItemInfo.GetPower().ToString();
		UITools.FillSprite(Color, ItemInfo.GetStrenLevelName((int)ItemInfo.GetStrenthen()));
		Damage = ItemInfo.GetSkill1();
		FiringRate = ItemInfo.GetSkill2();
		Accurate = ItemInfo.GetSkill3();
		CirticalStrike = ItemInfo.GetSkill4();
		Penetrate = ItemInfo.GetSkill5();
		// The Clip label shows the strengthening level, the same number that weaponLevel shows.
		Clip = ItemInfo.GetStrenLevel();
		Reloading = ItemInfo.GetSkill6();
		NumberOfBullets = ItemInfo.GetSkill7();
		Regain = ItemInfo.GetSkill8();
		// Both compare panels are fetched on every call. Only the full-mode branch uses them, and
		// it writes slider values into both panels, this one included.
		WeaponConpareInfoWin leftWin = BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>.GetInstance().GetBhvr().leftWin;
		WeaponConpareInfoWin rightWin = BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>.GetInstance().GetBhvr().rightWin;
		if (!IsMax)
		{
			// In current mode, each stat is divided by the same stat on an upgraded copy at a
			// table level and then passed through RoundAttributeValue. For example, 30 damage
			// against 60 gives 0.5 before rounding.
			SliderDamageValue = RoundAttributeValue(ItemInfo.GetBulletHurt() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156084)).GetBulletHurt());
			SliderFiringRateValue = RoundAttributeValue(ItemInfo.GetFireRate() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156088)).GetFireRate());
			// Accuracy is 1 minus the vertical value rather than a ratio, and neither it nor the
			// critical rate goes through RoundAttributeValue.
			SliderAccruateValue = 1f - ItemInfo.GetVertical();
			SliderCirticalStrikeValue = ItemInfo.GetCriticalRate() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156096)).GetCriticalRate();
			SliderPenetrateValue = RoundAttributeValue(ItemInfo.GetPenetration() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156100)).GetPenetration());
			SliderClipValue = RoundAttributeValue(ItemInfo.GetClipCount() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156104)).GetClipCount());
			SliderNumberOfBulletsValue = RoundAttributeValue(ItemInfo.GetMinShockDistance() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156108)).GetMinShockDistance());
			SliderRegainValue = RoundAttributeValue(ItemInfo.GetReloadBulle() / EquipItem.GetUpgradeMax(ItemInfo, (uint)ConstantTable.GetInt(156112)).GetReloadBulle());
		}
		else
		{
			// In full mode, the larger of the two panels' stats gets a full slider and the other
			// gets its share; for example, left 80 and right 40 give left 1 and right 0.5. Ties
			// take the else branch, so right is 1 and left is its ratio to right.
			if (leftWin.Damage > rightWin.Damage)
			{
				leftWin.SliderDamageValue = 1f;
				rightWin.SliderDamageValue = rightWin.Damage / leftWin.Damage;
			}
			else
			{
				rightWin.SliderDamageValue = 1f;
				leftWin.SliderDamageValue = leftWin.Damage / rightWin.Damage;
			}
			if (leftWin.FiringRate > rightWin.FiringRate)
			{
				leftWin.SliderFiringRateValue = 1f;
				rightWin.SliderFiringRateValue = rightWin.FiringRate / leftWin.FiringRate;
			}
			else
			{
				rightWin.SliderFiringRateValue = 1f;
				leftWin.SliderFiringRateValue = leftWin.FiringRate / rightWin.FiringRate;
			}
			if (leftWin.Accurate > rightWin.Accurate)
			{
				leftWin.SliderAccruateValue = 1f;
				rightWin.SliderAccruateValue = rightWin.Accurate / leftWin.Accurate;
			}
			else
			{
				rightWin.SliderAccruateValue = 1f;
				leftWin.SliderAccruateValue = leftWin.Accurate / rightWin.Accurate;
			}
			if (leftWin.CirticalStrike > rightWin.CirticalStrike)
			{
				leftWin.SliderCirticalStrikeValue = 1f;
				rightWin.SliderCirticalStrikeValue = rightWin.CirticalStrike / leftWin.CirticalStrike;
			}
			else
			{
				rightWin.SliderCirticalStrikeValue = 1f;
				leftWin.SliderCirticalStrikeValue = leftWin.CirticalStrike / rightWin.CirticalStrike;
			}
			if (leftWin.Penetrate > rightWin.Penetrate)
			{
				leftWin.SliderPenetrateValue = 1f;
				rightWin.SliderPenetrateValue = rightWin.Penetrate / leftWin.Penetrate;
			}
			else
			{
				rightWin.SliderPenetrateValue = 1f;
				leftWin.SliderPenetrateValue = leftWin.Penetrate / rightWin.Penetrate;
			}
			if (leftWin.Reloading > rightWin.Reloading)
			{
				leftWin.SliderClipValue = 1f;
				rightWin.SliderClipValue = rightWin.Reloading / leftWin.Reloading;
			}
			else
			{
				rightWin.SliderClipValue = 1f;
				leftWin.SliderClipValue = leftWin.Reloading / rightWin.Reloading;
			}
			if (leftWin.NumberOfBullets > rightWin.NumberOfBullets)
			{
				leftWin.SliderNumberOfBulletsValue = 1f;
				rightWin.SliderNumberOfBulletsValue = rightWin.NumberOfBullets / leftWin.NumberOfBullets;
			}
			else
			{
				rightWin.SliderNumberOfBulletsValue = 1f;
				leftWin.SliderNumberOfBulletsValue = leftWin.NumberOfBullets / rightWin.NumberOfBullets;
			}
			if (leftWin.Regain > rightWin.Regain)
			{
				leftWin.SliderRegainValue = 1f;
				rightWin.SliderRegainValue = rightWin.Regain / leftWin.Regain;
			}
			else
			{
				rightWin.SliderRegainValue = 1f;
				leftWin.SliderRegainValue = leftWin.Regain / rightWin.Regain;
			}
		}
		// Rank marks are drawn only when StarObj, MoonObj and a non-empty Stars array are all
		// assigned.
		if (StarObj != null)
		{
			if (MoonObj != null)
			{
				if (Stars != null)
				{
					if (Stars.Length > 0)
					{
						// Below rank 10, the first rank-many stars are lit. From rank 10 up, both
						// groups are shown and the first rank minus 10 moons are lit, so rank 12
						// lights two moons. Stars are not touched in that case.
						if (ItemInfo.GetRankVal() < 10)
						{
							StarObj.SetActive(true);
							MoonObj.SetActive(false);
							for (int i = 0; i < Stars.Length; i++)
							{
								if (i < ItemInfo.GetRankVal())
								{
									Stars[i].SetActive(true);
								}
								else
								{
									Stars[i].SetActive(false);
								}
							}
						}
						else
						{
							MoonObj.SetActive(true);
							StarObj.SetActive(true);
							for (int j = 0; j < Moons.Length; j++)
							{
								if (j < ItemInfo.GetRankVal() - 10)
								{
									Moons[j].SetActive(true);
								}
								else
								{
									Moons[j].SetActive(false);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each frame this refreshes the cooldown label when an item is set and advances Speed by a
	/// table step. It then writes every stat and slider as a Lerp from 0 to its target by Speed.
	/// Before any ShowValue call, Speed starts at 0, so values grow in step by step until t reaches
	/// 1.
	/// </summary>
	private void Update()
	{
		if (Equip != null)
		{
			SpeedKeeping();
		}
		Speed += ConstantTable.GetFloat(156240);
		DamageText.text = Mathf.Lerp(0f, Damage, Speed).ToString();
		FiringRateText.text = Mathf.Lerp(0f, FiringRate, Speed).ToString();
		AccurateText.text = Mathf.Lerp(0f, Accurate, Speed).ToString();
		CirticalStrikeText.text = Mathf.Lerp(0f, CirticalStrike, Speed).ToString() + "%";
		PenetrateText.text = Mathf.Lerp(0f, Penetrate, Speed).ToString();
		ClipText.text = Mathf.Lerp(0f, Clip, Speed).ToString();
		ReloadingText.text = Mathf.Lerp(0f, Reloading, Speed).ToString();
		NumberOfBulletsText.text = Mathf.Lerp(0f, NumberOfBullets, Speed).ToString();
		RegainText.text = Mathf.Lerp(0f, Regain, Speed).ToString();
		SliderDamage.value = Mathf.Lerp(0f, SliderDamageValue, Speed);
		SliderFiringRate.value = Mathf.Lerp(0f, SliderFiringRateValue, Speed);
		SliderAccruate.value = Mathf.Lerp(0f, SliderAccruateValue, Speed);
		SliderCirticalStrike.value = Mathf.Lerp(0f, SliderCirticalStrikeValue, Speed);
		SliderPenetrate.value = Mathf.Lerp(0f, SliderPenetrateValue, Speed);
		SliderClip.value = Mathf.Lerp(0f, SliderClipValue, Speed);
		SliderNumberOfBullets.value = Mathf.Lerp(0f, SliderNumberOfBulletsValue, Speed);
		SliderRegain.value = Mathf.Lerp(0f, SliderRegainValue, Speed);
	}

	/// <summary>
	/// Maps a ratio that falls in one of five ranges (above the lower bound, up to and including
	/// the upper) to that range's fixed value from the constant table. Ranges are checked in order
	/// and the first match wins. A value in none of them is returned unchanged.
	/// </summary>
	public float RoundAttributeValue(float value)
	{
		if (ConstantTable.GetFloat(156312) < value && value <= ConstantTable.GetFloat(156316))
		{
			return ConstantTable.GetFloat(156320);
		}
		if (ConstantTable.GetFloat(156324) < value && value <= ConstantTable.GetFloat(156328))
		{
			return ConstantTable.GetFloat(156332);
		}
		if (ConstantTable.GetFloat(156336) < value && value <= ConstantTable.GetFloat(156340))
		{
			return ConstantTable.GetFloat(156344);
		}
		if (ConstantTable.GetDouble(156348) < value && value <= ConstantTable.GetFloat(156356))
		{
			return ConstantTable.GetFloat(156360);
		}
		if (ConstantTable.GetFloat(156364) < value && value <= ConstantTable.GetFloat(156368))
		{
			return ConstantTable.GetFloat(156372);
		}
		return value;
	}

	/// <summary>
	/// This acts only when the reset timer reports a non-empty cooldown string for the item. It
	/// picks the day, hour or minute localization key by the timer's unit and writes the string
	/// into SpeedStamp. Any other unit leaves the key as it was, and nothing is written when
	/// SpeedTxt is unassigned.
	/// </summary>
	private void SpeedKeeping()
	{
		if (GameContext.GetResetTimer().GetItemCD(Equip) != string.Empty)
		{
			if (SpeedTxt != null)
			{
				switch (GameContext.GetResetTimer().Unit)
				{
				case ResetTimer.TimeType.Day:
					SpeedTxt.key = "day";
					SpeedTxt.Refresh();
					break;
				case ResetTimer.TimeType.Hour:
					SpeedTxt.key = "hour";
					SpeedTxt.Refresh();
					break;
				case ResetTimer.TimeType.Minute:
					SpeedTxt.key = "minute";
					SpeedTxt.Refresh();
					break;
				}
				SpeedStamp.text = GameContext.GetResetTimer().GetItemCD(Equip);
			}
		}
	}
}
