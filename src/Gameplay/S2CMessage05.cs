/* This file is auto generate, don't edit it. Thanks.*/

using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// 通用单命令码+字符串包体的响应
    /// </summary>
    public sealed class S2CMessage05 : IByteWriter, ObClassBase 
    {
    	/// <summary>
    	/// Registered with disconnect-on-timeout. The field order below is the wire order the byte
    	/// writer follows, so reordering the fields changes the encoding.
    	/// </summary>
    	public static ushort OpCode=(ushort)ConstantTable.GetInt(19132);
    	
        /// <summary>
        /// 命令码
        /// </summary>
        public uint  Timestamp;
        
        /// <summary>
        /// 字符串命令
        /// </summary>
        public uint  Score;
        
        /// <summary>
        /// 字符串命令信息
        /// </summary>
        public string Name;
        
        /// <summary>
        /// 字符串命令信息
        /// </summary>
        public ushort  Count;
        
        /// <summary>
        /// 字符串命令信息
        /// </summary>
        public string Description;
        


        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
