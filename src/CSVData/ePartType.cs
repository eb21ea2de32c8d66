namespace CSVData
{
    /// <summary>
    /// The worn part a special armor piece fits, the SuitType column of the item table: the two
    /// body parts, then the two helmets. An empty cell reads as 0, no part.
    /// </summary>
    public enum ePartType
    {
        ePartType_BORDER = 1,
        ePartType_BODY,
        ePartType_HelmetEvo,
        ePartType_Helmet,
    }
}
