namespace Gameplay
{
    using NetGame;
    using NetGame.Player;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Health display. displayHp trails CurrentHp over time, so the bar can lag the real value.
    /// </summary>
    public sealed class PvpHpView : BehaviourLocator<PvpHpView, PVPHPBhvr>
    {
        protected int CurrentHp;
        private float displayHp;
        private float lerpTimer;
        protected int MaxHp = ConstantTable.ayn(143908);
        /// <summary>
        /// lerpSpeed and MaxHp come from the table at construction; MaxHp then follows the main
        /// player's maximum once its static data is loaded.
        /// </summary>
        private float lerpSpeed = ConstantTable.nif(143912);

        /// <summary>
        /// While open in a match: the bar follows the main player's HP (its replicated dynamic
        /// value, PropertyDyn.Target). The text and the bar jump to it; displayHp (the white bar)
        /// moves towards it at lerpSpeed, so a loss shows as a white stretch that shrinks.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            PVPHPBhvr bhvr = GetBhvr();
            NetPlayerPawnBase pawn = NetShortcut.GetMainChar();
            if (bhvr == null || !isActive || pawn == null)
            {
                return;
            }
            if (pawn.PropertyStatic.MaxHp > 0)
            {
                MaxHp = pawn.PropertyStatic.MaxHp;
            }
            CurrentHp = SecureInt.GetValue(pawn.PropertyDyn.Target);
            bhvr.HPText.text = CurrentHp + "/" + MaxHp;
            bhvr.HPProgressBar.value = (float)CurrentHp / MaxHp;
            lerpTimer = displayHp == CurrentHp ? 0f : lerpTimer + Time.deltaTime;
            displayHp = Mathf.Lerp(displayHp, CurrentHp, Mathf.Clamp01(lerpTimer * lerpSpeed));
            bhvr.HPWhiteProgressBar.value = displayHp / MaxHp;
        }
    }
}
