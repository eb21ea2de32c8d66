using System;

namespace Gameplay
{
    /// <summary>
    /// A float kept in memory only in scrambled form: its bits xor those of Key3, plus those of Key1,
    /// rotated by Key2 bits; the value reads back exactly. A default value reads as 0.
    /// </summary>
    public partial struct SecureFloat
    {
        private static int Encrypt(float value)
        {
            uint x = unchecked((uint)((BitConverter.SingleToInt32Bits(value) ^ BitConverter.SingleToInt32Bits(Key3)) + BitConverter.SingleToInt32Bits(Key1)));
            int shift = (int)Key2;
            return unchecked((int)((x << shift) | (x >> (32 - shift))));
        }

        private static float Decrypt(SecureFloat value)
        {
            if (!value.initialized)
            {
                return 0f;
            }
            int shift = (int)Key2;
            uint x = unchecked((uint)(int)value.hiddenValue);
            x = (x >> shift) | (x << (32 - shift));
            return BitConverter.Int32BitsToSingle(unchecked(((int)x - BitConverter.SingleToInt32Bits(Key1)) ^ BitConverter.SingleToInt32Bits(Key3)));
        }

        public static SecureFloat Create(float value)
        {
            SecureFloat result = new SecureFloat();
            result.hiddenValue = Encrypt(value);
            result.initialized = true;
            return result;
        }

        public static float GetValue(SecureFloat value)
        {
            return Decrypt(value);
        }

        public static float ToFloat(SecureFloat value) { return GetValue(value); }

        /// <summary>
        /// True when a is less than b.
        /// </summary>
        public static bool LessThan(SecureFloat a, SecureFloat b) { return GetValue(a) < GetValue(b); }

        public static implicit operator SecureFloat(float value) { return Create(value); }
        public static implicit operator float(SecureFloat value) { return GetValue(value); }
    }
}
