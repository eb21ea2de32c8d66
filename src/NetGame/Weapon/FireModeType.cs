namespace NetGame.Weapon
{
    /// <summary>
    /// Fire logic slots as thrown weapons name them: Prime is the normal slot.
    /// </summary>
    public enum FireModeType
    {
        Prime = (int)EFireMode.MODE_NORMAL
    }
}
