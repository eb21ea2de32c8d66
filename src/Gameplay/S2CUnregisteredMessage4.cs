/* This file is auto generate, don't edit it. Thanks.*/

using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// 通用单命令码+字符串包体的请求
    /// </summary>
    public sealed class S2CUnregisteredMessage4 : IByteReader, ObClassBase 
    {
    	/// <summary>
    	/// This type is absent from ProtocolRegistry, so IsNeedDisconn reports true for it and
    	/// ProcessTimeOut only logs an error. The ushort cast truncates the table value.
    	/// </summary>
    	public static ushort OpCode=(ushort)ConstantTable.GetInt(19120);
    	
        /// <summary>
        /// 命令码
        /// </summary>
        private ulong  Command;
        
        /// <summary>
        /// 字符串命令
        /// </summary>
        private string CommandName;
        
        /// <summary>
        /// 字符串命令信息
        /// </summary>
        private string CommandInfo;
        


        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
}
