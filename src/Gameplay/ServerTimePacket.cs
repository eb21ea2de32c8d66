namespace Gameplay
{
	/// <summary>
	/// Time message. Ticks is a signed 64-bit value.
	/// </summary>
	public sealed class ServerTimePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19304u);
		public long Ticks;
	}
}
