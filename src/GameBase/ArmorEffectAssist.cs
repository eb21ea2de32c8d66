using System.Collections.Generic;
using CSVData;

namespace GameBase
{
    /// <summary>
    /// The effects of the armor the main pawn wears (rows of the armor effect table). Taking
    /// damage sets them off: an effect set off shows for FlashTime seconds (Tick runs the time
    /// down), except the healing effect (EAddHp), which stays on until the pawn's health is full
    /// (ClearAddHp).
    /// </summary>
    public class ArmorEffectAssist
    {
        /// <summary>
        /// Seconds an effect shows after a hit.
        /// </summary>
        private const float FlashTime = 1f;

        private static ArmorEffectAssist sInstance;

        private Pawn mPawn;
        private List<ArmorEffectData> mEffects = new List<ArmorEffectData>();
        private Dictionary<ArmorEffectType, float> mActiveUntil = new Dictionary<ArmorEffectType, float>();

        public static ArmorEffectAssist Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new ArmorEffectAssist();
                }
                return sInstance;
            }
        }

        public void SetPawn(Pawn pawn)
        {
            mPawn = pawn;
        }

        /// <summary>
        /// Adds an effect of the worn armor; a missing row (null) adds nothing.
        /// </summary>
        public void AddEffect(ArmorEffectData data)
        {
            if (data != null)
            {
                mEffects.Add(data);
            }
        }

        public void ClearEffect()
        {
            mEffects.Clear();
            mActiveUntil.Clear();
        }

        /// <summary>
        /// Sets off every effect of the armor.
        /// </summary>
        public void TakeDmg()
        {
            if (mPawn == null || mPawn.Dead)
            {
                return;
            }
            float now = Gameplay.TimeSource.GetTime(true);
            foreach (ArmorEffectData data in mEffects)
            {
                mActiveUntil[data.Type] = data.Type == ArmorEffectType.EAddHp ? float.MaxValue : now + FlashTime;
            }
        }

        /// <summary>
        /// Ends the effects whose time is up.
        /// </summary>
        public void Tick()
        {
            if (mActiveUntil.Count == 0)
            {
                return;
            }
            float now = Gameplay.TimeSource.GetTime(true);
            foreach (ArmorEffectType type in new List<ArmorEffectType>(mActiveUntil.Keys))
            {
                if (mActiveUntil[type] <= now)
                {
                    mActiveUntil.Remove(type);
                }
            }
        }

        /// <summary>
        /// Ends the healing effect (the pawn's health is full).
        /// </summary>
        public void ClearAddHp()
        {
            mActiveUntil.Remove(ArmorEffectType.EAddHp);
        }
    }
}
