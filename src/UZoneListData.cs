/*
 * Zone list nodes that each keep one packed state byte. Their methods split it into separate
 * fields using masks and shift amounts read from ConstantTable.
 */
using UnityEngine;

public struct SZoneListPubNode
{
	/// <summary>
	/// Call this after the packed byte is set, and on the stored struct itself, because a struct
	/// method changes only the copy it runs on.
	/// </summary>
	public void ZoneStateAndPushState()
	{
		this.mZonePubState = (byte)(this.mZonePubStateAndPush & (byte)Gameplay.ConstantTable.GetInt(19188u));
		this.mZonePushState = (byte)(this.mZonePubStateAndPush >> Gameplay.ConstantTable.GetInt(19192u) & (byte)Gameplay.ConstantTable.GetInt(19196u));
	}

	public uint mZoneId;

	public byte mZonePubStateAndPush;

	public string mZoneName;

	public byte mZonePubState;
	public byte mZonePushState;
}

public struct SZoneListPriNode
{
	/// <summary>
	/// Same rule as the pub node: the shift applies first, then the mask, because &gt;&gt; binds
	/// tighter than &amp;.
	/// </summary>
	public void EnterStateAndHasRoleState()
	{
		this.mEnterState = (byte)(this.mZonePriState >> Gameplay.ConstantTable.GetInt(19224u) & (byte)Gameplay.ConstantTable.GetInt(19228u));
		this.mHasRoleState = (byte)(this.mZonePriState & (byte)Gameplay.ConstantTable.GetInt(19232u));
	}

	public uint mZoneId;

	public byte mZonePriState;

	public byte mEnterState;
	public byte mHasRoleState;
}
