namespace GameAI
{
    /// <summary>
    /// The injury kinds an AI keeps a damage total for; Num is their count.
    /// </summary>
    public enum AIInjuryType
    {
        Num = 0,
    }
}
