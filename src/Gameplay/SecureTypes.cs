/*
 * Three partial structs each keep their value in an object field and read it back through Decrypt,
 * which Equals and ToString use. Hash codes come from the stored object itself.
 */
using UnityEngine;

namespace Gameplay
{

public partial struct SecureInt : ObClassBase
{
    private const int Key1 = 182;
    private const int Key2 = 3;
    private const int Key3 = 715827700;

    private bool initialized;
    private object hiddenValue;

    public override bool Equals(object value)
    {
        // Only a boxed int can match, so a boxed uint or long with the same number returns false.
        if (!(value is int))
        {
            return false;
        }

        // This is a reference comparison: it is true only when the very same boxed object is
        // passed; otherwise the decoded value is compared.
        if (hiddenValue == value)
        {
            return true;
        }

        return Decrypt(this) == (int)value;
    }

    public override int GetHashCode()
    {
        // The hash comes from the stored object, not from the decoded number.
        return hiddenValue.GetHashCode();
    }

    public override string ToString()
    {
        return Decrypt(this).ToString();
    }
}

public partial struct SecureUInt : ObClassBase
{
    private const uint Key1 = 43u;
    private const uint Key2 = 6u;
    private const uint Key3 = 715827839u;

    private bool initialized;
    private object hiddenValue;

    public override bool Equals(object value)
    {
        // Only a boxed uint can match; a boxed int holding the same number returns false.
        if (!(value is uint))
        {
            return false;
        }

        if (hiddenValue == value)
        {
            return true;
        }

        return Decrypt(this) == (uint)value;
    }

    public override int GetHashCode()
    {
        return hiddenValue.GetHashCode();
    }

    public override string ToString()
    {
        return Decrypt(this).ToString();
    }
}

public partial struct SecureFloat : ObClassBase
{
    private const float Key1 = 845.3f;
    private const float Key2 = 2.57f;
    private const float Key3 = 1.3240559e+38f;

    private bool initialized;
    private object hiddenValue;

    public override bool Equals(object value)
    {
        if (!(value is float))
        {
            return false;
        }

        if (hiddenValue == value)
        {
            return true;
        }

        // Floats are compared with Mathf.Approximately, which allows a small tolerance, instead of
        // exact equality.
        return Mathf.Approximately(Decrypt(this), (float)value);
    }

    public override int GetHashCode()
    {
        return hiddenValue.GetHashCode();
    }

    public override string ToString()
    {
        return Decrypt(this).ToString();
    }
}

} // namespace Gameplay
