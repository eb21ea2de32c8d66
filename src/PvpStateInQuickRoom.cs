using Gameplay;

/// <summary>
/// The player waits for a quick match: the waiting panel shows while the state lasts, the server's
/// news of the wait comes to it, and closing it leaves the quick match.
/// </summary>
public class PvpStateInQuickRoom : PvpStateBase
{
    public PvpStateInQuickRoom(CharacterPvpData pvpData) : base(pvpData)
    {
    }

    public override void Activate()
    {
        BhvrViewBase<QuickMatchWaitingPanel, QuickMatchWaitingBhvr>.GetInstance().Show();
        SessionManager.GetInstance().Send(new ArenaReconnectPacket());
    }

    public override void Deactivate()
    {
        BhvrViewBase<QuickMatchWaitingPanel, QuickMatchWaitingBhvr>.GetInstance().CloseWindow();
    }

    /// <summary>
    /// Index the players found so far, Hp the seconds left to wait; none left means nobody came in
    /// time and the player is back in the hall.
    /// </summary>
    public override void WaitInfoProceser(ArenaHealthPacket info)
    {
        if (info.Hp == 0)
        {
            mPvpData.OnPlayerStateChange(CharacterPvpData.PlayerState.EStateHold);
            return;
        }
        BhvrViewBase<QuickMatchWaitingPanel, QuickMatchWaitingBhvr>.GetInstance().ShowWait(info.Index, info.Hp);
    }

    public override void OnClosePrepareWin()
    {
        SessionManager.GetInstance().Send(new ArenaLeaveRoomPacket());
        mPvpData.OnPlayerStateChange(CharacterPvpData.PlayerState.EStateHold);
    }
}
