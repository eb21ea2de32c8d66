/*
 * Names Unity layer indices in the range 0 to 31 as constants; for example, Enemy is layer 22
 * (0x16). The matching bit masks are in ELayerMask, where layer n is bit 1 << n.
 */
namespace GameBase
{
    public class ELayer
    {
        public const int Default = 0;
        public const int IgnoreRaycast = 2;
        public const int Water = 4;
        public const int FirstPersonWeapon = 8;
        public const int HitBox = 10;
        public const int UI2D = 11;
        public const int Volume = 12;
        public const int UI3D = 13;
        public const int UIHide = 14;
        public const int PlayerOpaque = 0x10;
        public const int PlayerTransparent = 0x11;
        public const int PlayerDead = 0x12;
        public const int IgnoreRaycastBlockPlayer = 0x13;
        public const int Grenade = 20;
        public const int InteractiveObject = 0x15;
        public const int Enemy = 0x16;
        public const int Buff = 0x17;
        public const int Ragdoll = 0x18;
        public const int Vehicle = 0x19;
    }
}
