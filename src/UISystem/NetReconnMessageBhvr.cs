/*
 * Declares only two keys: OnGotoLogin is 0 and OnReconnect is 1.
 */
using UnityEngine;

namespace UISystem
{
	public class NetReconnMessageBhvr : UIBehavior
	{
		public enum GroupKey
		{
			OnGotoLogin,
			OnReconnect,
		}
	}
}
