using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Holds the pawn whose health the boss bar shows.
    /// </summary>
    public sealed class BossHpPanel : BehaviourLocator<BossHpPanel, UISystem.BossHpBhvr>
    {        
        private GameAI.AIPawn MonsterPawn;
    }
}
