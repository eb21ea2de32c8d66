namespace Gameplay
{
    public sealed class TertiaryKeyEntry : IChecksumSource, ObClassBase
    {
        /// <summary>
        /// Read once from the constant table when the class is first touched.
        /// </summary>
        public static ushort TertiaryKey = (ushort)ConstantTable.GetInt(92764);

        /// <summary>
        /// The message has no fields, so its body is empty.
        /// </summary>
        public byte[] GetChecksum()
        {
            return new byte[0];
        }

        public int GetLength()
        {
            return 0;
        }
    }
}
