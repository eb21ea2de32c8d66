/* This file is auto generate, don't edit it. Thanks.*/
using Gameplay;
namespace Gameplay
{
    /// <summary>
    /// 通用单命令码+整形包体的请求
    /// </summary>
    public sealed class S2CMessage03 : IByteWriter, ObClassBase {
        /// <summary>
        /// Registered; a timeout disconnects unless the type's tip function handles it.
        /// </summary>
        public static ushort OpCode=(ushort)ConstantTable.GetInt(19020);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
