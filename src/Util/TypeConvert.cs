namespace Util
{
    /// <summary>
    /// Byte order of the game protocol and the packet head: the opcode as a ushort, then the total
    /// packet length (head included) as an int, both in network byte order.
    /// </summary>
    public static class TypeConvert
    {
        /// <summary>
        /// False: numbers go over the network big-endian.
        /// </summary>
        public static bool IsNetSerLittle()
        {
            return false;
        }

        public static byte[] MakeHead(int opcode, int totalLength)
        {
            byte[] head = new byte[Network.Constant.PacketHeadSize];
            new RPCStreamMaker(head).In((ushort)opcode).In(totalLength);
            return head;
        }

        /// <summary>
        /// Reads a head made by MakeHead.
        /// </summary>
        public static void ParseHead(byte[] head, out ushort opcode, out int totalLength)
        {
            new RPCStreamParser(head, 0, Network.Constant.PacketHeadSize).Out(out opcode).Out(out totalLength);
        }
    }
}
