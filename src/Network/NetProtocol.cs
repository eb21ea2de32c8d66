namespace NetProtocol
{
    /// <summary>
    /// A request ready to go out: the packet and the opcode it is sent with.
    /// </summary>
    public class ProtocolPackage
    {
        public ushort OpCode;
        public Gameplay.IByteReader Packet;

        public ProtocolPackage(ushort opCode, Gameplay.IByteReader packet)
        {
            OpCode = opCode;
            Packet = packet;
        }
    }
}
