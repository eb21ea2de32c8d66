namespace GameBase
{
    /// <summary>
    /// The game's global managers: EventCenter is the one event hub (EventCenter.Instance).
    /// </summary>
    public static class gGameMgr
    {
        public static EventCenter EventCenter
        {
            get { return EventCenter.Instance; }
        }
    }
}
