namespace GameBase
{
    /// <summary>
    /// Move states that scale a pawn's speed (PawnBase.moveSpeedRate), indexed like
    /// CharMoveState: standing, crouching, then the rush of a jump.
    /// </summary>
    public enum MOVESTATE
    {
        STAND = CharMoveState.Stand,
        CROUCHMOVE = CharMoveState.Crouch,
        JUMPRUSH
    }
}
