/*
 * Pairs an HP level with a damage level and maps each to a display colour for defence and attack.
 * There are seven levels, but only the first three get colours of their own.
 */
using UnityEngine;

namespace Gameplay
{
public sealed class InflationStats : ObClassBase
{
    #region Structs

    public struct InflationResult
    {
        public InflationLevel HpLevel;
        public InflationLevel DamageLevel;

        Color GetColor(InflationLevel level)
        {
            // Level01 is green, Level02 white and Level03 yellow; Level04 to Level07, or any other
            // value, is red. Since Level01 is 0, a default InflationResult shows green for both.
            switch (level)
            {
                case InflationLevel.Level01:
                    return Color.green;
                case InflationLevel.Level02:
                    return Color.white;
                case InflationLevel.Level03:
                    return Color.yellow;
                default:
                    return Color.red;
            }
        }

        public Color GetDefenceColor()
        {
            return GetColor(HpLevel);
        }

        public Color GetAttackColor()
        {
            return GetColor(DamageLevel);
        }
    }

    #endregion

    #region Enums

    public enum InflationLevel
    {
        Level01 = 0,
        Level02,
        Level03,
        Level04,
        Level05,
        Level06,
        Level07,
    }

    #endregion
}

} // namespace Gameplay
