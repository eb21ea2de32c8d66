/*
 * Raycast bit masks where bit n selects ELayer index n; for example, HitBox 0x400 is 1 << 10, and
 * Player 0x30000 combines layers 16 and 17.
 */
namespace GameBase
{
    public class ELayerMask
    {
        public const int DefaultOnly = 1;
        public const int BlockPlayer = 0x80000;
        public const int Enemy = 0x400000;
        public const int Player = 0x30000;
        public const int Ragdoll = 0x1000000;
        public const int HitBox = 0x400;
        public const int PlayerShootLayers = 0x1400401;
        public const int AIShootLayers = 0x30401;
        public const int GadgetPlaceCheck = 0x480001;
        public const int PVPShootLayers = 0x401;
    }
}
