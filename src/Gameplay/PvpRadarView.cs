namespace Gameplay
{
    using NetGame;
    using System;
    using System.Collections.Generic;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Radar state. radarIds has a fixed table-driven length, and nearbyPawns is reused between
    /// scans.
    /// </summary>
    public sealed class PvpRadarView : BehaviourLocator<PvpRadarView, PVPRadarBhvr>
    {
        /// <summary>
        /// Static filter, shared by every instance of this view.
        /// </summary>
        private static Predicate<NetPawnBase> pawnFilter;
        private uint[] radarIds = new uint[ConstantTable.ayn(144676)];
        private List<NetPawnBase> nearbyPawns = new List<NetPawnBase>();

        /// <summary>
        /// The main player was hit by attacker: its id is put first in radarIds, the older ones move
        /// back and the oldest drops out.
        /// </summary>
        public void AddAttacker(NetPawnBase attacker)
        {
            if (radarIds.Length == 0)
            {
                return;
            }
            Array.Copy(radarIds, 0, radarIds, 1, radarIds.Length - 1);
            radarIds[0] = attacker.ActorId;
        }
    }
}
