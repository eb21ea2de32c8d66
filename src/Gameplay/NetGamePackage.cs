/*
 * Defines network message classes, each with a static ushort id taken from ConstantTable.ayn.
 * Classes implementing IChecksumSource build their body with RPCStreamMaker into a fresh array
 * sized by GetLength. Classes implementing IBufferSink fill their fields from a received body with
 * RPCStreamParser in Write and return them to defaults in Reset. The order of the In or Out calls
 * is the wire layout, so reordering a chain or changing a field type changes the format on both
 * ends.
 */
using UnityEngine;
using System;


namespace Gameplay
{
	public sealed class SignalMessage : IChecksumSource,ObClassBase
	{
		public static ushort SignalMessageId=(ushort)ConstantTable.ayn(92656);

		/// <summary>
		/// The message has no fields, so its body is empty.
		/// </summary>
		public byte[] GetChecksum()
		{
			// An empty array rather than null, so the body always matches the zero that GetLength
			// reports.
			return new byte[0];
		}

		public int GetLength()
		{
			return 0;
		}

	}

	public sealed class AckMessage : IBufferSink,ObClassBase
	{
		public static ushort AckMessageId=(ushort)ConstantTable.ayn(92660);

		/// <summary>
		/// The message has no fields; its body is ignored.
		/// </summary>
		public void Write(byte[] data)
		{
		}

		public void Reset()
		{
		}

	}

	public sealed class ActorRefMessage : IChecksumSource,ObClassBase
	{
		public static ushort ActorRefMessageId=(ushort)ConstantTable.ayn(92684);
		public uint ActorId; //网络对象ID
		public uint OwnerId;
		public uint TargetId;

		/// <summary>
		/// The body: ActorId, OwnerId, TargetId.
		/// </summary>
		public byte[] GetChecksum()
		{
			byte[] data = new byte[GetLength()];
			// Three uint fields at 4 bytes each fill the 12 bytes GetLength returns; adding a
			// field means GetLength must grow too, since it sizes this array.
			new Util.RPCStreamMaker(data).In(ActorId).In(OwnerId).In(TargetId);
			return data;
		}

		public int GetLength()
		{
			// 12 = 3 × 4 bytes for ActorId, OwnerId and TargetId.
			return 12;
		}

	}

	public sealed class IntValueMessage : IBufferSink,ObClassBase
	{
		public static ushort IntValueMessageId=(ushort)ConstantTable.ayn(92688);
		public int Value;

		public void Write(byte[] data)
		{
			// Only one int is read from the start of the body.
			new Util.RPCStreamParser(data).Out(out Value);
		}

		public void Reset()
		{
			Value = 0;
		}

	}

	public sealed class StatusMessage : IChecksumSource,ObClassBase
	{
		public static ushort StatusMessageId=(ushort)ConstantTable.ayn(92696);

		/// <summary>
		/// The message has no fields, so its body is empty.
		/// </summary>
		public byte[] GetChecksum()
		{
			return new byte[0];
		}

		public int GetLength()
		{
			return 0;
		}

	}

	public sealed class SpawnActorMessage : IBufferSink,ObClassBase
	{
		public static ushort SpawnActorMessageId=(ushort)ConstantTable.ayn(92704);
		public ushort ActorType;
		public uint ActorId;
		public uint OwnerId;
		public int Flags;
		public Vector3 Position;
		public Vector3 Rotation;

		/// <summary>
		/// Reads the fields in declaration order; Rotation is Euler angles.
		/// </summary>
		public void Write(byte[] data)
		{
			// Each Out advances the same parser, so every field's offset depends on the sizes of
			// the fields before it.
			new Util.RPCStreamParser(data).Out(out ActorType).Out(out ActorId).Out(out OwnerId).Out(out Flags).Out(out Position).Out(out Rotation);
		}

		public void Reset()
		{
			// Every field goes back to its default, matching a freshly constructed instance.
			ActorType = 0;
			ActorId = 0;
			OwnerId = 0;
			Flags = 0;
			Position = Vector3.zero;
			Rotation = Vector3.zero;
		}

	}

	public sealed class ActorIdMessage : IBufferSink,ObClassBase
	{
		public static ushort ActorIdMessageId=(ushort)ConstantTable.ayn(92708);
		public uint ActorId;//对象ID

		public void Write(byte[] data)
		{
			new Util.RPCStreamParser(data).Out(out ActorId);
		}

		public void Reset()
		{
			ActorId = 0;
		}

	}

	public sealed class DataMessage : IBufferSink,ObClassBase
	{
		public static ushort DataMessageId=(ushort)ConstantTable.ayn(92712);
		public byte[] Data; //数据

		/// <summary>
		/// The whole body is the data.
		/// </summary>
		public void Write(byte[] data)
		{
			// The array is kept by reference, not copied, so later changes to the caller's buffer
			// show through Data.
			Data = data;
		}

		public void Reset()
		{
			Data = null;
		}

	}

	public sealed class RpcPayloadMessage : IBufferSink,ObClassBase
	{
		public static ushort RpcPayloadMessageId=(ushort)ConstantTable.ayn(92716);
		 Util.RPCStreamParser payload;

		public void Write(byte[] data)
		{
			// The parser wraps the whole body and replaces any parser kept from an earlier Write.
			payload = new Util.RPCStreamParser(data);
		}

		public void Reset()
		{
			payload = null;
		}

	}

	public sealed class RpcReplyMessage : IBufferSink,ObClassBase
	{
		public static ushort RpcReplyMessageId=(ushort)ConstantTable.ayn(92720);
		 Util.RPCStreamParser reply;

		public void Write(byte[] data)
		{
			reply = new Util.RPCStreamParser(data);
		}

		public void Reset()
		{
			reply = null;
		}

	}

	public sealed class ResetMessage : IBufferSink,ObClassBase
	{
		public static ushort ResetMessageId=(ushort)ConstantTable.ayn(92724);

		/// <summary>
		/// The message has no fields; its body is ignored.
		/// </summary>
		public void Write(byte[] data)
		{
		}

		public void Reset()
		{
		}

	}

	public sealed class ErrorMessage : IBufferSink,ObClassBase
	{
		public static ushort ErrorMessageId=(ushort)ConstantTable.ayn(92732);
		public ErrorCode Error;

		public void Write(byte[] data)
		{
			ushort error;
			// The code travels as a ushort and is cast, so a value with no named ErrorCode member
			// still converts without an error.
			new Util.RPCStreamParser(data).Out(out error);
			Error = (ErrorCode)error;
		}

		public void Reset()
		{
			// 0 is the enum's zero value, whether or not ErrorCode names it.
			Error = 0;
		}

	}

	public sealed class ActorPairMessage : IChecksumSource,ObClassBase
	{
		public static ushort ActorPairMessageId=(ushort)ConstantTable.ayn(92740);
		public uint FirstActorId;
		public uint SecondActorId;

		/// <summary>
		/// The body: FirstActorId, SecondActorId.
		/// </summary>
		public byte[] GetChecksum()
		{
			byte[] data = new byte[GetLength()];
			// Two 4-byte uints make the 8 bytes GetLength reports.
			new Util.RPCStreamMaker(data).In(FirstActorId).In(SecondActorId);
			return data;
		}

		public int GetLength()
		{
			return 8;
		}

	}
}
