/*
 * Defines a helicopter pawn on team CampIndex_D that stays in place with its nav agent switched
 * off and shoots from a coroutine. InitializeAnimation is the setup point: it finds the muzzle
 * bone, starts FireLoop and subscribes to AI spawn events, so each AI spawned afterwards gets a
 * SpeedupAI component. FireLoop picks an enemy pawn, turns the muzzle toward it and fires in short
 * bursts. SpawnStartingWeapon equips a HelicopterWeapon only when the monster_baby table gives a
 * positive weaponID. Destroy removes the spawn subscription on every path, and outside a level
 * reset a living helicopter is killed by a huge damage hit rather than torn down directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{

    public class AIassistantHelicopter : AIPawn
    {
        /// <summary>
        /// invincible starts false, and the only other write is in Destroy, also to false, so
        /// IsInvincible reports false throughout the code here.
        /// </summary>
        public AIassistantHelicopter()
        {
            invincible = false;
        }

        public static string prefabName = "aiHelicopter";

        private bool invincible;
        private Transform muzzle;

        public Transform Muzzle
        {
            get { return muzzle; }
            set { muzzle = value; }
        }

        public override bool IsHideHPBar
        {
            get { return false; }
        }

        protected override bool ShouldDissolveOnDeath()
        {
            return false;
        }

        override protected ItemKind GetMoveMode()
        {
            return ItemKind.Monster25;
        }

        override public Vector3 HeadNamePosition
        {
            // Reads Muzzle, which InitializeAnimation fills in from the b_gan_zidan child bone.
            get { return Muzzle.position; }
        }

        protected override StrengthBase.MosterPropertyType[] GetMonsterPropertyTypes()
        {
            return new StrengthBase.MosterPropertyType[0];
        }

        protected override void LoadNpcTemplateData()
        {
            base.LoadNpcTemplateData();
            // Assigned after the base template load, so CampIndex_D replaces whatever team the
            // template data set.
            Team = ECampIndex.CampIndex_D;
        }

        override protected void InitializeAnimation(Animation animation)
        {
            namePosition = Transform;
            base.InitializeAnimation(animation);
            BaitArea baitArea = this.gameObject.AddComponent<BaitArea>();
            if (NavAgent != null)
            {
                NavAgent.enabled = false;
            }
            playerEntity.RotMdl = null;
            Transform current;
            Transform[] array = ChildTransforms;
            for (int i = 0; i < array.Length; i++)
            {
                current = array[i];
                // The first-character test is a cheap filter before the full name comparison. The
                // loop stops at the first child named b_gan_zidan, and if there is none Muzzle
                // stays null.
                if ((current.name[0] == 'b')
                    && (string.Equals(current.name, "b_gan_zidan")))
                {
                    Muzzle = current;
                    break;
                }
            }
            // FireLoop reads Muzzle, so it is started only after the bone search above.
            Coroutine forLater53 = StartCoroutine(FireLoop());
            PlayDeathAnimFlag = true;
            ShowDamageFlash = false;
            // 全局注册怪物新生成的通知
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnSpawnAI>(OnAISpawned);
        }

        override public bool IsInvincible()
        {
            return invincible;
        }

        override public void Destroy()
        {
            // Three paths. Outside a reset, a living helicopter is killed through TakeDamage and
            // returns without reaching base.Destroy. Outside a reset, a dead one unsubscribes and
            // is torn down. During a reset, it unsubscribes and is torn down at once.
            if (false == GameLevel.IsResetting)
            {
                if (false == Dead)
                {
                    invincible = false;
                    GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnSpawnAI>(OnAISpawned);
                    long nums = BulletGUID.GenerateBulletGUID();
                    DamageParam damageParam = DamageParam.Pop();
                    // The kill goes through TakeDamage with the helicopter itself as the source,
                    // using 100000000 damage, rather than going through base.Destroy.
                    damageParam.SetParam(Position, Transform.forward, 100000000.0f, default(AttackerType), this, 1, HitBoxPos.Body, 1, nums, 1.0F, 1.0F);
                    TakeDamage(damageParam);
                    // The DamageParam taken from the pool with Pop goes back with PushBack once
                    // TakeDamage has used it.
                    damageParam.PushBack();
                    return;
                }
                GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnSpawnAI>(OnAISpawned);
            }
            else
            {
                if (GameLevel.IsResetting)
                {
                    GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnSpawnAI>(OnAISpawned);
                }
            }
            base.Destroy();
        }

        private void OnAISpawned(AIPawn aiPawn)
        {
            // Runs for every OnSpawnAI event raised while this helicopter is subscribed. No team
            // filter is applied.
            aiPawn.gameObject.AddComponent<SpeedupAI>();
        }

        override protected void SpawnStartingWeapon()
        {
            CSVTable m2d = CSVTableBundle.Load("monster_baby");
            // The row is looked up by NpcId and ParseInt is given 0 as its fallback, and 0 or
            // below skips weapon creation.
            int clientInt = CastUtil.ParseInt(m2d[NpcId]["weaponID"], 0);
            if (clientInt > 0)
            {
                HelicopterWeapon guns = GameLevel.Spawn<HelicopterWeapon>(this, base.transform.position, base.transform.rotation, false, null);

                guns.Instigator = this;
                guns.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon>(clientInt, 99, ItemOwnerType.Monster, 0u);


                guns.LoadConfig();
                ChangeWeapon(guns, false, false);
                if (AnimEvents != null)
                {
                    AnimEvents.SetWeaponInfo(clientInt, 0);
                }
            }
        }

        private IEnumerator FireLoop()
        {
            AIPawn target = null;
            while (!Dead)
            {
                List<AIPawn> candidates = GameLevel.GetActors<AIPawn>();
                // Sorts by descending AIType. For types 3 and 1 the comparison gives 1 - 3 = -2,
                // so the type-3 pawn comes first. The first pawn that is not a teammate, not
                // invincible and not dead becomes the target.
                candidates.Sort(delegate (AIPawn v1, AIPawn v2)
                {
                    return ((int)v2.AIType) - ((int)v1.AIType);
                }
                );
                foreach (AIPawn candidate in candidates)
                {
                    if ((candidate == null) || candidate.IsTeammate(this) || candidate.IsInvincible() || candidate.Dead)
                    {
                        continue;
                    }
                    target = candidate;
                    break;
                }
                // target is not cleared between passes, so when no candidate qualifies, the
                // previous target is reused while it lives. With no target at all, the loop idles
                // for 0.5 s.
                if ((target == null) || target.Dead)
                {
                    yield return new WaitForSeconds(0.5F);
                    continue;
                }

                Vector3 aimDirection = target.CenterPosition - Muzzle.position;
                Muzzle.forward = aimDirection.normalized;
                // Each burst fires for 0.25 s at the target's center, stops, then waits one frame
                // before choosing a target again.
                bool flag23 = weapon.ClientStartFire(0);
                yield return new WaitForSeconds(0.25F);

                weapon.ClientStopFire(-1);
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
