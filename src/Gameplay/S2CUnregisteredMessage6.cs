/* This file is auto generate, don't edit it. Thanks.*/

using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// 上报客户端信息
    /// </summary>
    public sealed class S2CUnregisteredMessage6 : IByteReader, ObClassBase 
    {
    	/// <summary>
    	/// Unregistered: a timeout here only logs, while IsNeedDisconn still returns true for it.
    	/// </summary>
    	public static ushort OpCode=(ushort)ConstantTable.GetInt(19152);
    	
        /// <summary>
        /// 测试
        /// </summary>
        public byte  Status;
        


        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
}
