namespace Gameplay
{
	/// <summary>
	/// Request with no fields beyond its message id.
	/// </summary>
	public sealed class PlayerMapPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20756u);
	}
}
