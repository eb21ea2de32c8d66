namespace NetGame.Weapon
{
    /// <summary>
    /// The fire logic slots of a net weapon; MODE_NUM is the number of slots.
    /// </summary>
    public enum EFireMode : byte
    {
        MODE_NORMAL,
        MODE_ALT1,
        MODE_NUM
    }
}
