namespace Gameplay
{
    /// <summary>
    /// Account login on the auth server; answered by C2S.LOGIN, or by an error code (S2CMessage02).
    /// </summary>
    public sealed class LoginPacket : IByteReader, ObClassBase
    {
        public static ushort MessageId = (ushort)C2S.LOGIN;
        public byte LoginMode;
        public byte AccountSystem;
        public string Account;
        public string Password;
        public uint Uid;
        public uint DeviceId;
        public uint ServerId;

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
}
