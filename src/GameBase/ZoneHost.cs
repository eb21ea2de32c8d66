using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Knows the level's zones and tells the level-logic events when a player enters or leaves one.
    /// </summary>
    public class ZoneHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool ZoneCharInOutNotify(Zone zone);

        private List<Zone> mZones = new List<Zone>();
        private List<ZoneCharInOutNotify> mCharIn = new List<ZoneCharInOutNotify>();
        private List<ZoneCharInOutNotify> mCharOut = new List<ZoneCharInOutNotify>();

        public ZoneHost()
        {
        }

        /// <summary>
        /// Ties every zone of the scene to the level.
        /// </summary>
        public void Load(Gameplay.SwitchRegistry level)
        {
            foreach (Zone zone in Object.FindObjectsOfType<Zone>())
            {
                zone.Init(level);
                mZones.Add(zone);
            }
        }

        public void RegistZoneCharInEvent(ZoneCharInOutNotify notify)
        {
            mCharIn.Add(notify);
        }

        public void RegistZoneCharOutEvent(ZoneCharInOutNotify notify)
        {
            mCharOut.Add(notify);
        }

        public void InjectZoneCharInEvent(Zone zone)
        {
            Inject(mCharIn, zone);
        }

        public void InjectZoneCharOutEvent(Zone zone)
        {
            Inject(mCharOut, zone);
        }

        private static void Inject(List<ZoneCharInOutNotify> list, Zone zone)
        {
            foreach (ZoneCharInOutNotify notify in list.ToArray())
            {
                if (notify(zone))
                {
                    list.Remove(notify);
                }
            }
        }

        public void Clear()
        {
            mZones.Clear();
            mCharIn.Clear();
            mCharOut.Clear();
        }
    }
}
