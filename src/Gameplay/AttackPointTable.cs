using System.Collections.Generic;
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// Attack points stored per integer key.
    /// </summary>
    public sealed class AttackPointTable : ObClassBase
    {
        static Dictionary<int, List<AttackPoint>> AttackPointList = new Dictionary<int, List<AttackPoint>>();
    }
}
