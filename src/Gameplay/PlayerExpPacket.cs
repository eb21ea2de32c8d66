using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Experience message carrying an exp value and a ushort level.
	/// </summary>
	public sealed class PlayerExpPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19960u);
		public uint Exp;
		public ushort Level;
	}
}
