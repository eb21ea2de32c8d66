/*
 * Holds state for a monster radar window: a radius of 10, one count for each of four directions, a
 * list of AI pawns and an update counter.
 */
using UnityEngine;
using CSVData;
using GameAI;
using System.Collections.Generic;



namespace Gameplay
{
    /// <summary>
    /// 怪物为止雷达
    /// </summary>
    public sealed class MonsterRadar : BehaviourLocator<MonsterRadar, UISystem.MonsterRadarBhvr>
    {
        const float RadarRadius = 10.0f;
        private uint[] directionCounts = new uint[4] { 0, 0, 0, 0 };
        private List<AIPawn> pawns = new List<AIPawn>();

        private int updateCount = 0;
    }
}
