namespace NetGame
{
    /// <summary>
    /// Static data blocks an actor asks for with BeginRspData.
    /// </summary>
    public enum Net_ActorFun : uint
    {
        RC_ProjectileBorn
    }
}
