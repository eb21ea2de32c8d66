namespace NetGame.WeaponApp
{
    /// <summary>
    /// Where a weapon attachment sits on its pawn: right hand, left hand, or on the back. The
    /// value indexes the pawn's WeaponBones.
    /// </summary>
    public enum EquipState : byte
    {
        RH,
        LH,
        Back
    }
}
