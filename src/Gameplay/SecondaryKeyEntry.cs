namespace Gameplay
{
    public sealed class SecondaryKeyEntry : IChecksumSource, ObClassBase
    {
        /// <summary>
        /// Read once from the constant table when the class is first touched.
        /// </summary>
        public static ushort SecondaryKey = (ushort)ConstantTable.GetInt(92756);
        public uint SecondaryUid;
    }
}
