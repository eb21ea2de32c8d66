namespace Gameplay
{
	/// <summary>
	/// Rank reply carrying only a kind byte.
	/// </summary>
	public sealed class PlayerRankAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20820u);
		public byte Kind;
	}
}
