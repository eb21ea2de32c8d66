/// <summary>
/// The player-like enemies' animation table and the columns they read; each column is named after
/// its constant, without the "s_" of static fields.
/// </summary>
public static class AIPathDefs
{
    public const string s_playerEnemyAnim = "player_enemy_anim";

    public const string s_leftHandBone = "leftHandBone";
    public const string s_rightHandBone = "rightHandBone";
    public const string s_upperBodyBone = "upperBodyBone";
    public const string s_playerWeaponId = "playerWeaponId";
    public const string s_weaponId = "weaponId";
    public const string s_tbCharacterID = "tbCharacterID";
    public const string s_resId = "resId";
    public const string s_animBreath = "animBreath";
    public const string s_animWalk = "animWalk";
    public const string s_animWalkLeft = "animWalkLeft";
    public const string s_animWalkRight = "animWalkRight";
    public const string s_animReload = "animReload";
    public const string s_animAttack = "animAttack";
    public const string s_animSwish = "animSwish";
    public const string s_animBackHurt = "animBackHurt";
    public const string s_animLeftHurt = "animLeftHurt";
    public const string s_animRightHurt = "animRightHurt";
}
