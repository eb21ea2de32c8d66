namespace Gameplay
{
	/// <summary>
	/// Rank list request carrying only a ushort count.
	/// </summary>
	public sealed class PlayerRankListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20848u);
		public ushort Count;
	}
}
