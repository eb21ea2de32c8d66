namespace GameBase
{
    /// <summary>
    /// Indices into a pawn's WeaponBones: the body shape fills slot 0 from its "LeftWeaponBone"
    /// column and slot 1 from "RightWeaponBone".
    /// </summary>
    public static class CliUtils
    {
        public const int LeftHandIndex = 0;
        public const int RightHandIndex = 1;
    }
}
