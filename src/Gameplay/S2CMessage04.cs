/* This file is auto generate, don't edit it. Thanks.*/
using Gameplay;
namespace Gameplay
{
    /// <summary>
    /// 通用单命令码+整形包体的响应
    /// </summary>
    public sealed class S2CMessage04 : IByteWriter, ObClassBase {
        /// <summary>
        /// Opcode comes from ConstantTable when the type initialises, cast to ushort.
        /// </summary>
        public static ushort OpCode=(ushort)ConstantTable.GetInt(19036);
        /// <summary>
        /// 命令码
        /// </summary>
        public uint Amount;

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
