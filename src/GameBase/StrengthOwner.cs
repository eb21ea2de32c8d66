using System.Collections.Generic;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Holds the monster strength of the level: the strength parameters added as the level goes on
    /// (the Rotate level adds one per round) and the strength rule that applies them to a monster.
    /// </summary>
    public class StrengthOwner
    {
        private GamePlay mGamePlay;
        private StrengthBase mStrength;
        private List<StrengthBase.StreagthParam> mParams = new List<StrengthBase.StreagthParam>();

        public void Init(GamePlay gamePlay)
        {
            mGamePlay = gamePlay;
            mParams.Clear();
        }

        public void AddAIStrength(StrengthBase.StreagthParam param)
        {
            mParams.Add(param);
        }

        /// <summary>
        /// Applies the strength rule to one property of a monster.
        /// </summary>
        public void ApplyMonsterStrength(GameAI.AIPawn aiPawn, StrengthBase.MosterPropertyType type)
        {
            if (mStrength != null)
            {
                mStrength.ApplyMonsterStrength(aiPawn, type);
            }
        }
    }
}
