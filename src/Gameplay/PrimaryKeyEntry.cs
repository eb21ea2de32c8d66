namespace Gameplay
{
    public sealed class PrimaryKeyEntry : IChecksumSource, ObClassBase
    {
        /// <summary>
        /// The key value is read from the constant table once, when the class is first touched.
        /// </summary>
        public static ushort KeyValue = (ushort)ConstantTable.GetInt(92748);
        public uint Uid;
    }
}
