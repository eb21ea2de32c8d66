namespace NetGame
{
    /// <summary>
    /// Events a script can launch for the player instead of the player's own input.
    /// </summary>
    public enum TriggerEnum
    {
        TriggerEnum_Player_Fire
    }
}
