/*
 * Abstract base for applying strength values to monsters. It holds a parameter set with a free
 * list of floats and per-weapon damage values against normal monsters and bosses. Subclasses
 * implement ApplyMonsterStrength for one monster and one property type.
 */
using System.Collections.Generic;
using UnityEngine;
using CSVData;

namespace Gameplay
{
	public abstract class StrengthBase:ObClassBase
	{
        public class StreagthParam
        {
            public List<float> Params = new List<float>();

            #region Damage
            public SecureFloat DamageGrenade2Monster;
            public SecureFloat DamageGrenade2Boss;

            public SecureFloat DamageMine2Monster;
            public SecureFloat DamageMine2Boss;

            public SecureFloat DamageTurret2Monster;
            public SecureFloat DamageTurret2Boss;
            #endregion
        }

        public enum StrengthMode
        {
            NormalOutland = 0,			// 主线(关卡模式)
            EndlessOutland,				// 无尽(吃鸡模式)
        }

        public enum MosterPropertyType
        {
            Health = 0,
            DamageList,
            AttackSpeed,
        }

        /// <summary>
        /// Not assigned in this class; subclasses that read it must set it first.
        /// </summary>
        protected StreagthParam Strength;

        public abstract void ApplyMonsterStrength(GameAI.AIPawn aiPawn, MosterPropertyType AIType);
	}
}
