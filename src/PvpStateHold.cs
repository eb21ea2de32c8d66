/// <summary>
/// The player is in no room: entering this state empties the room.
/// </summary>
public class PvpStateHold : PvpStateBase
{
    public PvpStateHold(CharacterPvpData pvpData) : base(pvpData)
    {
    }

    public override void Activate()
    {
        mPvpData.roomId = 0;
        mPvpData.roomOwnerCid = 0;
        foreach (PvpPlayerInfo player in mPvpData.GetLeftMembers().Values)
        {
            player.Clear();
        }
        foreach (PvpPlayerInfo player in mPvpData.GetRightMembers().Values)
        {
            player.Clear();
        }
    }
}
