/*
 * Write decodes OldName, NewName and CharId from bytes via PacketCodec, and Reset delegates to the
 * codec. MessageId keeps its zero default.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class CharRenamePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId;

		public string OldName;

		public string NewName;

		public uint CharId;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
