/*
 * Write decodes Port, Address, Version, Key and Time from received bytes through PacketCodec, and
 * Reset delegates to PacketCodec.Reset. MessageId is read once from ConstantTable.
 */
using System;
using UnityEngine;

namespace Gameplay
{
	public sealed class ServerLoginPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19292u);
		public ushort Port;
		public string Address;
		public string Version;
		public uint Key;
		public uint Time;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
