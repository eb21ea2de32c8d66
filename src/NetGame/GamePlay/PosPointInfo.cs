/*
 * Pairs a Vector3 position with a Quaternion rotation as plain fields.
 */
using UnityEngine;
namespace NetGame.GamePlay
{
	public struct PosPointInfo
	{
		public Vector3 Pos;
		public Quaternion Rot;
	}
}
