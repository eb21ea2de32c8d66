/* This file is auto generate, don't edit it. Thanks.*/
using Gameplay;
namespace Gameplay
{
    /// <summary>
    /// GetLength runs PacketCodec.Encode again through GetData, so asking for the length and then
    /// the data encodes the message twice.
    /// </summary>
    public sealed class S2CUnregisteredMessage1 : IByteReader, ObClassBase {
        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
    public sealed class S2CUnregisteredMessage2 : IByteReader, ObClassBase {
        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
    /// <summary>
    /// Write hands the raw bytes to PacketCodec.Decode to fill this instance, and Reset passes it
    /// to PacketCodec.Reset.
    /// </summary>
    public sealed class S2CMessage01 : IByteWriter, ObClassBase {
        /// <summary>
        /// ProtocolRegistry keys this class by this field rather than by an OpCode field.
        /// </summary>
        public static ushort ReleaseConnOpCode= Network.Constant.S2CNetReleaseConnProtocolNum;

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
