namespace Gameplay
{
    using System.Collections.Generic;
    using UISystem;
    
    /// <summary>
    /// Scroll list of name tags. NameColor tells whether an entry is the player, a teammate or an
    /// enemy.
    /// </summary>
    public sealed class PvpScrollView : BehaviourLocator<PvpScrollView, PVPScrollBhvr>
    {
        public List<NameTag> Entries = new List<NameTag>();
        
        public enum NameColor
        {
            self,
            mate,
            enemy
        }

        /// <summary>
        /// Adds the news of a kill: the killer's name, then the victim's, each coloured as the
        /// main player, a mate or an enemy; a head shot is highlighted.
        /// </summary>
        public void AddKill(uint attackerId, int weaponTypeId, NetGame.Player.NetPlayerPawnBase victim, byte hitboxPos)
        {
            NetGame.NetPawnBase killer = victim.GameLevel.GetNetActor(attackerId) as NetGame.NetPawnBase;
            string killerName = killer == null ? string.Empty : killer.PropertyStatic.NickName;
            int killerLevel = killer == null ? 0 : killer.PropertyStatic.CharLevel;
            Entries.Add(new NameTag(killerName, string.Empty, victim.PropertyStatic.NickName, (HitBoxPos)hitboxPos == HitBoxPos.Head, GetNameColor(killer), GetNameColor(victim), killerLevel));
            OpenWindow();
        }

        private static NameColor GetNameColor(NetGame.NetPawnBase pawn)
        {
            NetGame.Player.NetPlayerPawnBase main = NetGame.NetShortcut.GetMainChar();
            if (pawn == null || main == null || pawn.Camp != main.Camp)
            {
                return NameColor.enemy;
            }
            return pawn == main ? NameColor.self : NameColor.mate;
        }
    }
}
