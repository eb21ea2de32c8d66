/// <summary>
/// The first-person weapon tables.
/// </summary>
public static class CSVLitFilePaths
{
    public const string WeaponClient = "weapon_client";
    public const string FirstHandClient = "first_hand_client";
}
