namespace Gameplay
{
	/// <summary>
	/// Achievement message carrying a ushort id.
	/// </summary>
	public sealed class PlayerAchievePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20380u);
		public ushort AchieveId;
	}
}
