namespace Gameplay
{
	/// <summary>
	/// Title reply pairing a ushort id with a ushort result.
	/// </summary>
	public sealed class PlayerTitleAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20104u);
		public ushort Id;
		public ushort Result;
	}
}
