using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// A performer of the scripted duel (PerformanceTarget): spawned from its entry in the
    /// gameplay cache, armed with the entry's equipped item, on the player's camp when it is the
    /// player's performer and on the monsters' camp otherwise. It takes no hits until the duel
    /// sets its health to zero; the next hit then kills it with the last shot.
    /// </summary>
    public class AIPerformer : AIPawn
    {
        /// <summary>
        /// The performer kinds; the value is the index of the performer's entry in
        /// GamePlayDbCache.AIPerformers.
        /// </summary>
        public enum AIPerformerType
        {
            FisherMan = 0,
            Dancer,
            Coach,
            news,
            ancestor,
            Water,
            /// <summary>
            /// The player's performer: PerformanceTarget takes entry 0 as the player's side.
            /// </summary>
            Player = FisherMan,
        }

        /// <summary>
        /// One performer's data in the gameplay cache: whether it takes part, its duel score and
        /// the item it fights with.
        /// </summary>
        public class PerformerEntry
        {
            public bool Active;
            public int dpscore;
            public EquipItem EquippedItem;

            public bool IsActiveRes()
            {
                return Active;
            }

            public bool HasEquipItem()
            {
                return EquippedItem != null;
            }
        }

        public class PerformerSpawnData
        {
            public AIPerformerType Type;
            public PerformerEntry Data;

            /// <summary>
            /// Takes the cache entry at the type's index.
            /// </summary>
            public void Load()
            {
                Data = GameBase.GamePlay.Instance.GamePlayDBCache.AIPerformers[(int)Type];
            }
        }

        private PerformerSpawnData m_performerSpawnData = new PerformerSpawnData();

        public new PerformerSpawnData SpawnData { get { return m_performerSpawnData; } }

        /// <summary>
        /// Must be called before InitializeAI, which reads the Data that Load fills in.
        /// </summary>
        public void SetSpawnData(PerformerSpawnData inData)
        {
            m_performerSpawnData = inData;
            m_performerSpawnData.Load();
        }

        private bool IsPlayerPerformer()
        {
            return m_performerSpawnData.Type == AIPerformerType.Water || m_performerSpawnData.Type == AIPerformerType.Player;
        }

        protected override void LoadNpcTemplateData()
        {
            base.LoadNpcTemplateData();
            Team = IsPlayerPerformer() ? ECampIndex.Player : ECampIndex.Monster;
        }

        protected override void SpawnStartingWeapon()
        {
            PerformerEntry entry = m_performerSpawnData.Data;
            if (entry == null || !entry.HasEquipItem())
            {
                return;
            }
            int weaponId = (int)entry.EquippedItem.type;
            GameBase.Weapon w = GameLevel.CreateActor<GameBase.Weapon>(this, transform.position, transform.rotation, false, null);
            w.Instigator = this;
            ItemOwnerType ownerType = IsPlayerPerformer() ? ItemOwnerType.PerformerPlayer : ItemOwnerType.PerformerEnemy;
            ItemWeapon iw = ItemGenerator.GenerateOneWeapon<ItemWeapon>(entry.EquippedItem, ownerType, 0);
            iw.AutoFire = -1;
            w.ItemWeaponTemplate = iw;
            w.LoadConfig();
            w.IsShowBulletTrail = true;
            ChangeWeapon(w, false, true);
            if (AnimEvents != null)
            {
                AnimEvents.SetWeaponInfo(weaponId, 0);
            }
        }

        /// <summary>
        /// The duel's outcome is set by PerformanceTarget, which zeroes the loser's health; until
        /// then hits are ignored.
        /// </summary>
        protected override bool CanTakeDamage()
        {
            return Health <= 0f;
        }

        public void PlayAnim(string anim)
        {
            playerEntity.Brain.AnimData.bChangeAnim = true;
            playerEntity.Brain.AnimData.mAnimation = anim;
            playerEntity.Brain.AnimData.mAnimBlendTime = 0.0f;
            playerEntity.Brain.AnimData.mAnimSubName = string.Empty;
            playerEntity.Brain.AnimData.bNeedChangePriority = true;
            playerEntity.Status.SetValue(StatId.Stat21, true);
        }
    }
}
