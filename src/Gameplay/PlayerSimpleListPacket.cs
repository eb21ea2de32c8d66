namespace Gameplay
{
	/// <summary>
	/// Summary list. SimpleInfoList may be null until assigned.
	/// </summary>
	public sealed class PlayerSimpleListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21480u);
		public ushort Count;
		public byte Kind;
		public SPlayerInfoSimpleInfo[] SimpleInfoList;
	}
}
