namespace Gameplay
{
	/// <summary>
	/// Airship message pairing a count with one SAirShipInfo.
	/// </summary>
	public sealed class PlayerAirShipPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20964u);
		public ushort Count;
		public SAirShipInfo AirShipInfo;
	}
}
