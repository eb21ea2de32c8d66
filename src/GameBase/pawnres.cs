namespace prwCfg
{
    /// <summary>
    /// The worn-look slots a pawn loads (PawnApp): the backpack; a_num is the slot count.
    /// </summary>
    public static class pawnres
    {
        public const int a_beibao = 0;
        public const int a_num = 1;
    }
}
