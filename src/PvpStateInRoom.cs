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

    /// <summary>Out of the room (left, or in the match): the prepare-room window closes.</summary>
    public override void Deactivate()
    {
        BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().CloseWindow();
    }

    /// <summary>The room's members or readiness changed: the prepare-room window shows them.</summary>
    public override void TickNow()
    {
        BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().Refresh();
    }
}
