namespace Gameplay
{
	/// <summary>
	/// Chat page request carrying a page number and a time.
	/// </summary>
	public sealed class ChatInfoPagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21124u);
		public ushort Page;
		public uint Time;
	}
}
