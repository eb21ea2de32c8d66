namespace Util
{
    /// <summary>
    /// Reads the replication header of an actor's data. The flag byte holds the owner bit (0x80:
    /// the data is this client's own actor) and a Flag in its low bits. New and Large carry the whole
    /// data (a byte or ushort length, then the bytes); Increment and Increment_NoClear carry only the
    /// blocks of BlockSize bytes that changed: a byte count of mask bytes, the mask (bit i of the
    /// mask marks block i, low bit first) and the changed blocks in order, the last one cut to the
    /// data's length.
    /// </summary>
    public static class BlockDiffer
    {
        public enum Flag : byte
        {
            All_Clear,
            New,
            Large,
            Increment,
            Increment_NoClear
        }

        public const byte OwnerBit = 0x80;

        public const int BlockSize = 4;

        public static bool IsOwner(byte flagBits)
        {
            return (flagBits & OwnerBit) != 0;
        }

        public static Flag ParseFlag(byte flagBits)
        {
            return (Flag)(flagBits & ~OwnerBit);
        }

        /// <summary>
        /// Writes the changed blocks that sp holds into data.
        /// </summary>
        public static void ApplyDiffData(byte[] data, StreamParser sp, Flag flag)
        {
            byte maskLength;
            sp.Out(out maskLength);
            byte[] mask = new byte[maskLength];
            sp.Out(mask, maskLength);
            for (int block = 0; block < maskLength * 8; block++)
            {
                if ((mask[block / 8] & (1 << (block % 8))) == 0)
                {
                    continue;
                }
                for (int i = block * BlockSize; i < (block + 1) * BlockSize && i < data.Length; i++)
                {
                    byte b;
                    sp.Out(out b);
                    data[i] = b;
                }
            }
        }
    }
}
