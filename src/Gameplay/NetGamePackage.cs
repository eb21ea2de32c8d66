using UnityEngine;
using System;


namespace Gameplay
{
	public sealed class SignalMessage : IChecksumSource,ObClassBase
	{
		public static ushort SignalMessageId=(ushort)ConstantTable.ayn(92656);

	}

	public sealed class AckMessage : IBufferSink,ObClassBase
	{
		public static ushort AckMessageId=(ushort)ConstantTable.ayn(92660);

	}

	public sealed class ActorRefMessage : IChecksumSource,ObClassBase
	{
		public static ushort ActorRefMessageId=(ushort)ConstantTable.ayn(92684);
		public uint ActorId; //网络对象ID
		public uint OwnerId;
		public uint TargetId;

	}

	public sealed class IntValueMessage : IBufferSink,ObClassBase
	{
		public static ushort IntValueMessageId=(ushort)ConstantTable.ayn(92688);
		public int Value;

	}

	public sealed class StatusMessage : IChecksumSource,ObClassBase
	{
		public static ushort StatusMessageId=(ushort)ConstantTable.ayn(92696);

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

	}

	public sealed class ActorIdMessage : IBufferSink,ObClassBase
	{
		public static ushort ActorIdMessageId=(ushort)ConstantTable.ayn(92708);
		public uint ActorId;//对象ID

	}

	public sealed class DataMessage : IBufferSink,ObClassBase
	{
		public static ushort DataMessageId=(ushort)ConstantTable.ayn(92712);
		public byte[] Data; //数据

	}

	public sealed class RpcPayloadMessage : IBufferSink,ObClassBase
	{
		public static ushort RpcPayloadMessageId=(ushort)ConstantTable.ayn(92716);
		 Util.RPCStreamParser payload;

	}

	public sealed class RpcReplyMessage : IBufferSink,ObClassBase
	{
		public static ushort RpcReplyMessageId=(ushort)ConstantTable.ayn(92720);
		 Util.RPCStreamParser reply;

	}

	public sealed class ResetMessage : IBufferSink,ObClassBase
	{
		public static ushort ResetMessageId=(ushort)ConstantTable.ayn(92724);

	}

	public sealed class ErrorMessage : IBufferSink,ObClassBase
	{
		public static ushort ErrorMessageId=(ushort)ConstantTable.ayn(92732);
		public ErrorCode Error;

	}

	public sealed class ActorPairMessage : IChecksumSource,ObClassBase
	{
		public static ushort ActorPairMessageId=(ushort)ConstantTable.ayn(92740);
		public uint FirstActorId;
		public uint SecondActorId;

	}
}
