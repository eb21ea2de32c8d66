using Gameplay;

/// <summary>
/// One state of the player's PvP flow (hall, room, waiting for a room, in a match). The quick room
/// and the match states are this plain state; the others override what they handle.
/// </summary>
public class PvpStateBase
{
    protected CharacterPvpData mPvpData;

    public PvpStateBase(CharacterPvpData pvpData)
    {
        mPvpData = pvpData;
    }

    /// <summary>
    /// The state becomes the current one.
    /// </summary>
    public virtual void Activate()
    {
    }

    /// <summary>
    /// Another state replaces this one.
    /// </summary>
    public virtual void Deactivate()
    {
    }

    /// <summary>
    /// Every frame, from CharacterDataHub.Tick.
    /// </summary>
    public virtual void Tick()
    {
    }

    /// <summary>
    /// The room has changed (members, readiness).
    /// </summary>
    public virtual void TickNow()
    {
    }

    /// <summary>
    /// The player has closed the prepare-room window.
    /// </summary>
    public virtual void OnClosePrepareWin()
    {
    }

    /// <summary>
    /// The server's news about the wait for a room.
    /// </summary>
    public virtual void WaitInfoProceser(ArenaHealthPacket info)
    {
    }

    /// <summary>
    /// The game server names the arena server of the match (Nick the address, Index the port):
    /// the player enters the match and its map loads; the arena is joined when the map is there
    /// (CharacterPvpData.ConnectArena).
    /// </summary>
    public virtual void EnterPvpRoomProceser(ArenaNamePacket param)
    {
        mPvpData.EnterArena(param.Nick, param.Index);
    }
}
