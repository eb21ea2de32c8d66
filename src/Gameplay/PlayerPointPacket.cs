namespace Gameplay
{
	/// <summary>
	/// Point message. Value is a uint and Kind is a ushort.
	/// </summary>
	public sealed class PlayerPointPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21028u);
		public uint Value;
		public ushort Kind;
	}
}
