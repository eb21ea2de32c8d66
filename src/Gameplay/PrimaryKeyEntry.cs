/*
 * Serializes one uint id into a four-byte checksum body, and reads its static ushort key from the
 * constant table when the type first initializes.
 */
namespace Gameplay
{
    public sealed class PrimaryKeyEntry : IChecksumSource, ObClassBase
    {
        public static ushort KeyValue = (ushort)ConstantTable.GetInt(92748);
        public uint Uid;

        /// <summary>
        /// The body: Uid.
        /// </summary>
        public byte[] GetChecksum()
        {
            byte[] data = new byte[GetLength()];
            new Util.RPCStreamMaker(data).In(Uid);
            return data;
        }

        public int GetLength()
        {
            return 4;
        }
    }
}
