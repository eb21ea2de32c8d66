namespace Gameplay
{
    /// <summary>
    /// The local player's session (GameGlobals.Session): it runs from Init, when the player's
    /// entity is set up, to Dispose, and counts the time played while it runs.
    /// </summary>
    public sealed class PlayerStatusHandler
    {
        private bool running;
        private float playTime;

        public void Init()
        {
            running = true;
            playTime = 0f;
        }

        public void Update()
        {
            if (running)
            {
                playTime += TimeSource.GetDeltaTime(false);
            }
        }

        public void Dispose()
        {
            running = false;
        }
    }
}
