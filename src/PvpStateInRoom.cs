using Gameplay;

/// <summary>
/// The player is in a PvP room: closing the prepare-room window leaves the room.
/// </summary>
public class PvpStateInRoom : PvpStateBase
{
    public PvpStateInRoom(CharacterPvpData pvpData) : base(pvpData)
    {
    }

    public override void OnClosePrepareWin()
    {
        SessionManager.GetInstance().Send(new ArenaLeaveRoomPacket());
        mPvpData.OnPlayerStateChange(CharacterPvpData.PlayerState.EStateHold);
    }
}
