/*
 * Builds a static table from message id to the class that receives it, filled by the static
 * constructor before the class is first used. If two registered classes shared an id,
 * Dictionary.Add would throw during type initialization.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NetGame
{
	namespace NetPackage
	{
		public class A2CClassManager
		{
			/// <summary>
			/// The field is public and mutable, so callers can add or replace entries after
			/// construction.
			/// </summary>
			public static Dictionary<ushort,System.Type> TypeById;
			static A2CClassManager()
			{
				TypeById=new Dictionary<ushort, Type>();
				TypeById.Add(Gameplay.IntValueMessage.IntValueMessageId, typeof(Gameplay.IntValueMessage));
				TypeById.Add(Gameplay.SpawnActorMessage.SpawnActorMessageId, typeof(Gameplay.SpawnActorMessage));
				TypeById.Add(Gameplay.ActorIdMessage.ActorIdMessageId, typeof(Gameplay.ActorIdMessage));
				TypeById.Add(Gameplay.DataMessage.DataMessageId, typeof(Gameplay.DataMessage));
				TypeById.Add(Gameplay.RpcPayloadMessage.RpcPayloadMessageId, typeof(Gameplay.RpcPayloadMessage));
				TypeById.Add(Gameplay.RpcReplyMessage.RpcReplyMessageId, typeof(Gameplay.RpcReplyMessage));
				TypeById.Add(Gameplay.ResetMessage.ResetMessageId, typeof(Gameplay.ResetMessage));
				TypeById.Add(Gameplay.ErrorMessage.ErrorMessageId, typeof(Gameplay.ErrorMessage));
			}
		}
	}

}
