/// <summary>
/// The map logic's configuration tables.
/// </summary>
public static class Definition
{
    public const string PVECFG = "pve_cfg";
    public const string PVPGAMEMODECGF = "pvp_game_mode_cfg";
    public const string PVPMAPCFG = "pvp_map_cfg";
}
