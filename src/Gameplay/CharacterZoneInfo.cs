using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// The zones of the auth server: every public zone with its load state, and for the account the
    /// zones it may enter and the zones where it has a character.
    /// </summary>
    public static class CharacterZoneInfo
    {
        /// <summary>
        /// One zone as the login screen shows it.
        /// </summary>
        public class ZoneInfoNode
        {
            public uint ZoneId;
            public string ZoneName = string.Empty;
            public AS.EZoneState ZoneState;
            public byte PushState;

            /// <summary>
            /// The account may enter the zone even when it is busy.
            /// </summary>
            public bool PrivateState;

            /// <summary>
            /// The account has a character in the zone.
            /// </summary>
            public bool HasRole;
        }

        private static List<ZoneInfoNode> publicZones = new List<ZoneInfoNode>();
        private static Dictionary<uint, SZoneListPriNode> privateZones = new Dictionary<uint, SZoneListPriNode>();

        public static void SetPublicZones(SZoneListPubNode[] zones)
        {
            publicZones.Clear();
            if (zones == null)
            {
                return;
            }
            foreach (SZoneListPubNode zone in zones)
            {
                SZoneListPubNode node = zone;
                node.ZoneStateAndPushState();
                ZoneInfoNode info = new ZoneInfoNode();
                info.ZoneId = node.mZoneId;
                info.ZoneName = node.mZoneName;
                info.ZoneState = (AS.EZoneState)node.mZonePubState;
                info.PushState = node.mZonePushState;
                publicZones.Add(info);
            }
            ApplyPrivate();
        }

        public static void SetPrivateZones(SZoneListPriNode[] zones)
        {
            privateZones.Clear();
            if (zones != null)
            {
                foreach (SZoneListPriNode zone in zones)
                {
                    SZoneListPriNode node = zone;
                    node.EnterStateAndHasRoleState();
                    privateZones[node.mZoneId] = node;
                }
            }
            ApplyPrivate();
        }

        private static void ApplyPrivate()
        {
            foreach (ZoneInfoNode info in publicZones)
            {
                SZoneListPriNode node;
                bool known = privateZones.TryGetValue(info.ZoneId, out node);
                info.PrivateState = known && node.mEnterState != 0;
                info.HasRole = known && node.mHasRoleState != 0;
            }
        }

        public static List<ZoneInfoNode> GetPublicZoneInfo()
        {
            return new List<ZoneInfoNode>(publicZones);
        }

        /// <summary>
        /// The zones where the account has a character.
        /// </summary>
        public static List<ZoneInfoNode> GetPrivateZoneInfo()
        {
            return publicZones.FindAll(info => info.HasRole);
        }

        public static bool HasRoleInZone(uint zoneId)
        {
            SZoneListPriNode node;
            if (!privateZones.TryGetValue(zoneId, out node))
            {
                return false;
            }
            node.EnterStateAndHasRoleState();
            return node.mHasRoleState != 0;
        }

        public static void Clear()
        {
            publicZones.Clear();
            privateZones.Clear();
        }
    }
}
