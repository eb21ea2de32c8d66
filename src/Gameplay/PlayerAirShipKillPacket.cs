namespace Gameplay
{
	/// <summary>
	/// Airship kill message carrying only a ushort count.
	/// </summary>
	public sealed class PlayerAirShipKillPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20988u);
		public ushort Count;
	}
}
