/* This file is auto generate, don't edit it. Thanks.*/

using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// 客户端请求协议号
    /// </summary>
    public sealed class S2CUnregisteredMessage5 : IByteReader, ObClassBase 
    {
    	/// <summary>
    	/// Unregistered: ProcessTimeOut logs and returns for it without disconnecting or warning
    	/// the player.
    	/// </summary>
    	public static ushort OpCode=(ushort)ConstantTable.GetInt(19140);
    	
        /// <summary>
        /// groupid
        /// </summary>
        public byte  Level;
        


        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
}
