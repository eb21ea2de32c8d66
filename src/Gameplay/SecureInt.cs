/*
 * Stores an int as hiddenValue scrambled by Encrypt, and Decrypt undoes the steps in reverse
 * order: rotate right by Key2, subtract Key1, xor Key3. Every alias, comparison and implicit
 * conversion goes through Create or GetValue, so comparisons see the plain values.
 */
namespace Gameplay
{
    /// <summary>
    /// An int kept in memory only in scrambled form (xor Key3, plus Key1, rotated by Key2 bits), so
    /// memory scanners cannot find it. A default value reads as 0.
    /// </summary>
    public partial struct SecureInt
    {
        private static int Encrypt(int value)
        {
            uint x = unchecked((uint)((value ^ Key3) + Key1));
            // Rotates left by Key2 bits; the uint cast makes the right shift logical, so no sign
            // bits fill in.
            return unchecked((int)((x << Key2) | (x >> (32 - Key2))));
        }

        private static int Decrypt(SecureInt value)
        {
            // Checking initialized lets default(SecureInt) read as 0 whatever the keys are.
            if (!value.initialized)
            {
                return 0;
            }
            uint x = unchecked((uint)(int)value.hiddenValue);
            x = (x >> Key2) | (x << (32 - Key2));
            // Unchecked lets the subtraction wrap, mirroring the wrapping addition in Encrypt, so
            // any int round-trips.
            return unchecked(((int)x - Key1) ^ Key3);
        }

        public static SecureInt Create(int value)
        {
            SecureInt result = new SecureInt();
            result.hiddenValue = Encrypt(value);
            result.initialized = true;
            return result;
        }

        public static int GetValue(SecureInt value)
        {
            return Decrypt(value);
        }

        public static SecureInt FromInt(int value) { return Create(value); }
        public static SecureInt Encode(int value) { return Create(value); }
        public static int Decode(SecureInt value) { return GetValue(value); }
        public static int ToInt(SecureInt value) { return GetValue(value); }
        public static int Get(SecureInt value) { return GetValue(value); }
        public static int CastToInt(SecureInt value) { return GetValue(value); }

        public static bool LessThan(SecureInt a, SecureInt b) { return GetValue(a) < GetValue(b); }
        public static bool GreaterThan(SecureInt a, SecureInt b) { return GetValue(a) > GetValue(b); }
        public static bool AreEqual(SecureInt a, SecureInt b) { return GetValue(a) == GetValue(b); }

        public static implicit operator SecureInt(int value) { return Create(value); }
        public static implicit operator int(SecureInt value) { return GetValue(value); }
    }
}
