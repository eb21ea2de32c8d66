/*
 * Writes SecondaryUid into a buffer whose size comes from GetLength, so the 4 returned there has
 * to stay equal to what one uint takes in the stream.
 */
namespace Gameplay
{
    public sealed class SecondaryKeyEntry : IChecksumSource, ObClassBase
    {
        public static ushort SecondaryKey = (ushort)ConstantTable.GetInt(92756);
        public uint SecondaryUid;

        /// <summary>
        /// The body: SecondaryUid.
        /// </summary>
        public byte[] GetChecksum()
        {
            byte[] data = new byte[GetLength()];
            new Util.RPCStreamMaker(data).In(SecondaryUid);
            return data;
        }

        public int GetLength()
        {
            return 4;
        }
    }
}
