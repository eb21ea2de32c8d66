/*
 * Turns cell text into numbers with the invariant culture, so a period is always the decimal point
 * whatever the device locale, and every parser falls back to the caller's default.
 */
using System.Globalization;

/// <summary>
/// Parses the text of table cells and config values. Empty, missing or malformed text gives the
/// default instead of throwing.
/// </summary>
public static class CastUtil
{
    public static int ParseInt(string value, int defaultValue = 0)
    {
        int result;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static uint ParseUint(string value, uint defaultValue = 0)
    {
        uint result;
        return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static ushort ParseUshort(string value, ushort defaultValue = 0)
    {
        ushort result;
        return ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static byte ParseByte(string value, byte defaultValue = 0)
    {
        byte result;
        // Out-of-range text also gives the default rather than a wrapped value, for example "300"
        // or "-1" for a byte.
        return byte.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static float ParseFloat(string value, float defaultValue = 0f)
    {
        float result;
        // NumberStyles.Float accepts a sign, a decimal point and an exponent such as "1e3", but
        // not thousands separators, so "1,000" gives the default.
        return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }
}
