using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Activity message. ActivityId is a ushort here.
	/// </summary>
	public sealed class PlayerActivityPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20604u);
		public uint Time;
		public ushort ActivityId;
	}
}
