/*
 * Holds per-run values for a game play. LoadFromInitParam copies MainCid from the init param and
 * starts ReviveCnt equal to MaxReviveCnt, which is fixed at 100 rather than read from the param.
 */
using CSVData;
using Gameplay;

namespace GameBase
{
    public class GamePlayBaseInfo
    {
        /// <summary>
        /// The outland's difficult unique id
        /// </summary>
        public uint MainCid;

        public bool DefaultKnife
        {
            get;
            private set;
        }

        public SecureInt ReviveCnt;

        public SecureInt MaxReviveCnt;

        public void LoadFromInitParam(GamePlayInitParam param)
        {
            MainCid = param.MainCid;
            MaxReviveCnt = SecureInt.FromInt(100);
            ReviveCnt = MaxReviveCnt;
        }
    }
}
