/// <summary>
/// The weapon appearance and mesh tables and their columns; each column is named after its
/// constant.
/// </summary>
public static class Strings
{
    /// <summary>
    /// Holds the two table names first, then the column keys; each key's string equals its
    /// constant's name, and lookups use the string, so renaming a constant while keeping its value
    /// changes no lookup.
    /// </summary>
    public const string WEAPON_APPEARANCE_PATH = "weapon_appearance";
    public const string WEAPON_MESH_MODIFY_PATH = "weapon_mesh_modify";

    public const string THROW_OBJECT = "THROW_OBJECT";
    public const string WEAPON_MODIFY = "WEAPON_MODIFY";
    /// <summary>
    /// Drop scale and drop rotation each take one column per axis, X, Y and Z, so reading a whole
    /// vector takes three lookups.
    /// </summary>
    public const string WEAPON_DROP_SCALE_X = "WEAPON_DROP_SCALE_X";
    public const string WEAPON_DROP_SCALE_Y = "WEAPON_DROP_SCALE_Y";
    public const string WEAPON_DROP_SCALE_Z = "WEAPON_DROP_SCALE_Z";
    public const string WEAPON_DROP_ROTATION_X = "WEAPON_DROP_ROTATION_X";
    public const string WEAPON_DROP_ROTATION_Y = "WEAPON_DROP_ROTATION_Y";
    public const string WEAPON_DROP_ROTATION_Z = "WEAPON_DROP_ROTATION_Z";

    /// <summary>
    /// The mesh keys name one weapon part each.
    /// </summary>
    public const string WEAPON_MESH_LOADING = "WEAPON_MESH_LOADING";
    public const string WEAPON_MESH_RELOADING = "WEAPON_MESH_RELOADING";
    public const string WEAPON_MESH_SHELL = "WEAPON_MESH_SHELL";
    public const string WEAPON_MESH_CLIP = "WEAPON_MESH_CLIP";
    public const string WEAPON_MESH_KNIFE = "WEAPON_MESH_KNIFE";
    public const string WEAPON_MESH_SILENCE = "WEAPON_MESH_SILENCE";
    public const string WEAPON_MESH_SCOPE = "WEAPON_MESH_SCOPE";
    public const string WEAPON_MESH_MAGAZINE = "WEAPON_MESH_MAGAZINE";
}
