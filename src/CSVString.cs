/// <summary>
/// Table names used by the character image loader.
/// </summary>
public static class CSVString
{
    public const string table_item_weapon = "item_weapon";
}
