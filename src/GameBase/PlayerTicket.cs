namespace GameBase
{
    /// <summary>
    /// One player expected in the level: joined once its controller and pawn exist, loaded once its
    /// pawn has finished loading.
    /// </summary>
    public class PlayerTicket
    {
        public uint mCid;
        public ECampIndex mCampIndex = ECampIndex.ECI_Team1;
        public bool mJoined;
        public bool mLoaded;

        public PlayerTicket(uint cid)
        {
            mCid = cid;
        }
    }
}
