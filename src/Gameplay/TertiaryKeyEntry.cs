namespace Gameplay
{
    public sealed class TertiaryKeyEntry : IChecksumSource, ObClassBase
    {
        /// <summary>
        /// Read once from the constant table when the class is first touched.
        /// </summary>
        public static ushort TertiaryKey = (ushort)ConstantTable.GetInt(92764);
    }
}
