namespace Gameplay
{
	/// <summary>
	/// VIP message. Level is a byte and Days is a ushort.
	/// </summary>
	public sealed class PlayerVipPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19972u);
		public byte Level;
		public ushort Days;
	}
}
