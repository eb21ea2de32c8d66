/*
 * Stores a uint only in scrambled form. Create, or the implicit conversion from uint, scrambles
 * the value and marks it initialized. GetValue, its aliases and the conversion back to uint
 * unscramble it. AreEqual compares the unscrambled values.
 */
namespace Gameplay
{
    /// <summary>
    /// A uint kept in memory only in scrambled form (xor Key3, plus Key1, rotated by Key2 bits). A
    /// default value reads as 0.
    /// </summary>
    public partial struct SecureUInt
    {
        private static uint Encrypt(uint value)
        {
            uint x = unchecked((value ^ Key3) + Key1);
            // Rotates left by Key2 bits; Decrypt rotates right by the same count, so the two steps
            // cancel.
            return (x << (int)Key2) | (x >> (32 - (int)Key2));
        }

        private static uint Decrypt(SecureUInt value)
        {
            // A default-constructed struct never went through Create, so it reads as 0 whatever
            // hiddenValue holds.
            if (!value.initialized)
            {
                return 0u;
            }
            uint x = (uint)value.hiddenValue;
            // Undoes Encrypt in reverse order: rotate right, subtract Key1 with wraparound, then
            // xor Key3.
            x = (x >> (int)Key2) | (x << (32 - (int)Key2));
            return unchecked(x - Key1) ^ Key3;
        }

        public static SecureUInt Create(uint value)
        {
            SecureUInt result = new SecureUInt();
            result.hiddenValue = Encrypt(value);
            result.initialized = true;
            return result;
        }

        public static uint GetValue(SecureUInt value)
        {
            return Decrypt(value);
        }

        public static SecureUInt FromValue(uint value) { return Create(value); }
        public static SecureUInt MakeUInt32_t(uint value) { return Create(value); }
        public static uint ToValue(SecureUInt value) { return GetValue(value); }
        public static uint Decode(SecureUInt value) { return GetValue(value); }
        public static uint UInt32_t_TO_UInt32(SecureUInt value) { return GetValue(value); }

        public static bool AreEqual(SecureUInt a, SecureUInt b) { return GetValue(a) == GetValue(b); }

        public static implicit operator SecureUInt(uint value) { return Create(value); }
        public static implicit operator uint(SecureUInt value) { return GetValue(value); }
    }
}
