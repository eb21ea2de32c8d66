/// <summary>
/// Separators of list cells in the CSV tables.
/// </summary>
public static class CSV_Parse
{
    /// <summary>
    /// First-level separator of a list cell, as the table readers split id lists ("5;7;9").
    /// </summary>
    public const char SplitChar1 = ';';
}
