/*
 * Holds one value, ShowTime, which defaults to 3.0 and can be overridden by serialized data.
 */
using UnityEngine;
namespace UISystem
{
	public class NetLinkingStateBhvr : UIBehavior
	{
		public float ShowTime = 3.0f;
	}
}
