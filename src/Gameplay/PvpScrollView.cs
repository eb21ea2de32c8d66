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
    }
}
