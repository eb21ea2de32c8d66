/// <summary>
/// Names used by the player-like enemies: their prefab, the tables they read, and the template
/// table's mesh bundle column (named after the constant, without the "s_" of static fields).
/// </summary>
public static class PathDefs
{
    public const string s_humanPlayerEnemy = "pawnmodel/robot/AIPlayerEnemy";
    public const string s_character = "character";
    public const string s_weapon = "weapon";
    public const string s_npcData = CSVPath.CSVPathUtil.NpcTableUrl;
    public const string s_tbBundleName = "tbBundleName";
}
