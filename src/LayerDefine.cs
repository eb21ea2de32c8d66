/// <summary>
/// Layer numbers under the names the game code uses; each is one of the project's layers in ELayer.
/// </summary>
public static class LayerDefine
{
    public const int SCENE = ELayer.Default;
    public const int UI = ELayer.UI2D;
    public const int UIEffect = ELayer.UI3D;
    public const int ENEMY = ELayer.Enemy;
    public const int HIDE_BULLET = ELayer.IgnoreRaycast;
    public const int Ignore_Ray_Layer = ELayer.IgnoreRaycast;
    public const int Character = ELayer.PlayerOpaque;
    public const int CharacterIndex = ELayer.PlayerOpaque;
    public const int AttackableIndex = ELayer.InteractiveObject;
    public const int GroundItemIndex = ELayer.Buff;
    public const int LaserMapIndex = ELayer.Volume;
    public const int EnemyBackgroundIndex = ELayer.IgnoreRaycastBlockPlayer;
    public const int DRAG_RAGDOLL = ELayer.Ragdoll;
    public const int NET_PLAYER_SKELETON = ELayer.HitBox;
    public const int NET_PLAYER_MOVE = ELayer.PlayerOpaque;
}
