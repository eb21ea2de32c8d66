/*
 * Fills a mercenary attribute panel from an equipment item, showing eight stats as text and seven
 * as slider fill. Each fill is the item's stat divided by the same stat on a copy made at level
 * 49. That ratio then passes through SetSliderValue, which snaps some ranges down to fixed values.
 */
using UnityEngine;
using Gameplay;

/// <summary>
/// 雇佣兵属性
/// </summary>
public class MercenaryAttribute : MonoBehaviour {

    
    public UILabel labelBlood, labelArmor, labelRoit, labelChangeButtle, labelMove, labelProp, labelCooling, labelFirePower;
    public UISlider
    labelBloodSd, labelArmorSd, labelRoitSd, labelChangeButtleSd, labelMoveSd, labelPropSd, labelCoolingSd;
    public void SatData(EquipItem equip)
    {
        labelBlood.text = equip.Hp().ToString();
        labelArmor.text = equip.Armor().ToString();
        labelRoit.text = equip.ImpactResistance().ToString();
        labelChangeButtle.text = equip.ComplexityResistance().ToString();
        labelMove.text = equip.Mobility().ToString();
        labelProp.text = equip.AttackValue().ToString();
        labelCooling.text = equip.CoolDownTime().ToString();
        labelFirePower.text = equip.Power().ToString();

        // Fire power gets a text label but no slider.
        EquipItem equipMax = EquipItem.CreateAtLevel(equip, 49);
        labelBloodSd.value = SetSliderValue(equip.HpInfo() / equipMax.HpInfo());
        labelArmorSd.value = SetSliderValue(equip.ArmorInfo() / equipMax.ArmorInfo());
        labelRoitSd.value = SetSliderValue(equip.ImpactResistanceInfo() / equipMax.ImpactResistanceInfo());
        labelChangeButtleSd.value = SetSliderValue(equip.ComplexityResistanceInfo() / equipMax.ComplexityResistanceInfo());
        labelMoveSd.value = SetSliderValue(equip.MobilityInfo() / equipMax.MobilityInfo());
        labelPropSd.value = SetSliderValue(equip.AttackValueInfo() / equipMax.AttackValueInfo());
        labelCoolingSd.value = SetSliderValue(equip.CoolDownTimeInfo() / equipMax.CoolDownTimeInfo());
    }

    /// <summary>
    /// 自行显示进度条的开始范围值和结束范围值
    /// </summary>
    public float SetSliderValue(float value)
    {
        // Values inside a band snap to the band's lower bound: 0.80 shows as 0.77, and 0.52 shows
        // as 0.49. Values between bands, such as 0.84, and values of 0.49 or below or above 0.91
        // pass through unchanged.
        if (value >= 0.77f && value <= 0.83f)
        {
            return 0.77f;
        }

        if (value > 0.85f && value <= 0.91f)
        {
            return 0.85f;
        }

        // Only the first band includes its lower bound; the others start just above it.
        if (value > 0.49 && value <= 0.55f)
        {
            return 0.49f;
        }

        if (value > 0.57 && value <= 0.63f)
        {
            return 0.57f;
        }

        if (value > 0.65 && value <= 0.71f)
        {
            return 0.65f;
        }


        return value;
    }
}
