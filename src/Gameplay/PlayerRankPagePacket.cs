namespace Gameplay
{
	/// <summary>
	/// Rank page request carrying a ushort page number.
	/// </summary>
	public sealed class PlayerRankPagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20880u);
		public ushort Page;
	}
}
