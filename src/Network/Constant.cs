namespace Network
{
    /// <summary>
    /// Numbers of the protocol frame. The small opcodes sit below every opcode the packet classes
    /// take from ConstantTable, so they never meet one.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// ushort opcode + int total length.
        /// </summary>
        public const int PacketHeadSize = 6;

        /// <summary>
        /// Opcode by which the server lets go of the connection (S2CMessage01).
        /// </summary>
        public const ushort S2CNetReleaseConnProtocolNum = 3;
    }
}
