/* This file is auto generate, don't edit it. Thanks.*/

using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// 协议响应
    /// </summary>
    public sealed class S2CMessage43 : IByteWriter, ObClassBase 
    {
    	/// <summary>
    	/// Registered with need-disconnect true and is-front false; the opcode is cast from a
    	/// ConstantTable value.
    	/// </summary>
    	public static ushort OpCode=(ushort)ConstantTable.GetInt(19144);
    	
        /// <summary>
        /// 协议响应
        /// </summary>
        public ushort  Rank;
        


        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
