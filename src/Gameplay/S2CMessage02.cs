/* This file is auto generate, don't edit it. Thanks.*/
using Gameplay;
namespace Gameplay
{
    public sealed class S2CMessage02 : IByteWriter, ObClassBase {
        /// <summary>
        /// Read once from ConstantTable at type initialisation; the ushort cast drops any bits
        /// above 65535.
        /// </summary>
        public static ushort OpCode=(ushort)ConstantTable.GetInt(19008);
        /// <summary>
        /// 错误码
        /// </summary>
        public ushort Index;

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
    /// <summary>
    /// 推送带数字错误码广播
    /// </summary>
    public sealed class S2CUnregisteredMessage3 : IByteReader, ObClassBase {
        /// <summary>
        /// Not registered, so a timeout on this opcode is only logged.
        /// </summary>
        public static ushort OpCode=(ushort)ConstantTable.GetInt(19016);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
}
