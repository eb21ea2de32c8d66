using Gameplay;
using UISystem;

/// <summary>
/// The player waits for a room to be found: the search window shows while the state lasts.
/// </summary>
public class PvpStateWaitingForRoom : PvpStateBase
{
    public PvpStateWaitingForRoom(CharacterPvpData pvpData) : base(pvpData)
    {
    }

    public override void Activate()
    {
        BehaviourLocator<PvpSearchView, PVPSearchBhvr>.GetInstance().OpenWindow();
    }

    public override void Deactivate()
    {
        BehaviourLocator<PvpSearchView, PVPSearchBhvr>.GetInstance().CloseWindow();
    }
}
