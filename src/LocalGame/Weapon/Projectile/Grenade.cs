/*
 * Implements a thrown explosive whose Deploy call starts a fuse timer and whose blast fires once:
 * after fuseDelay, FuseRoutine calls Detonate, which calls Explode to deal damage, hide the
 * grenade and spawn hit effects and a surface decal. It then optionally shakes the camera and
 * calls OnDetonate, then destroys itself at the end of the frame. The mExploded flag makes every
 * later Detonate call return at once. AI pawns need range, type, non-teammate and line-of-sight
 * checks to be hit, while attackable objects need only range. Subclasses add behaviour through
 * SpawnEffect, OnActivated and OnDetonate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameAI;
using GameBase;
using LocalGame;
using UnityEngine;
namespace LocalGame.Weapon.Projectile
{
    public class Grenade : ThrowableObject
    {
        /// <summary>
        /// DealDamage skips living pawns whose runtime type does not pass EngineUtil.IsA against
        /// this type.
        /// </summary>
        protected Type targetType = typeof (AIPawn);
        /// <summary>
        /// Only a default: LoadConfig replaces it with the weapon's LoadDuration, which FuseRoutine
        /// waits as seconds.
        /// </summary>
        protected float fuseDelay = 3.0f;
        protected bool isTargeting = false;
        /// <summary>
        /// Set once by Detonate; after that every further Detonate call returns without effect.
        /// </summary>
        private bool mExploded = false;
        private float mEffectRange = 0; //>0 有特效

        /// <summary>
        /// The blast shakes the camera when it is near.
        /// </summary>
        protected bool bImpactEarthquake = true;

        /// <summary>
        /// OnDetonate(Vector3) runs only when the local player can see the blast.
        /// </summary>
        protected bool needsVisibility = false;

        /// <summary>
        /// Least share of the damage at the edge of the range; the blast here deals flat damage.
        /// </summary>
        protected float minDamagePercent = 1f;

        //override
        protected override void LoadConfig()
        {
            // Runs before the lines below, which read ItemWeapon and controller.
            base.LoadConfig();
            fuseDelay = this.ItemWeapon.LoadDuration;
            if(controller != null)
            {
                // Stays 0 when controller is null, so the decal is placed at the grenade's own position.
                mEffectRange = controller.radius;
            }
        }

        protected override void onReady()
        {
            //search and play anim
            PlaySound(SoundType.ST_Ready);
            EffectDatabase.GetWeaponEffect(this.ItemWeapon.ItemTypeId, EffectType.ET_Tracer, TextureType.TX_Blue);
            EffectBox _effectBox2 = EffectDatabase.GetWeaponEffect(this.ItemWeapon.ItemTypeId, EffectType.ET_AsmokeTrail, TextureType.TX_White);
            // The smoke prefab is parented to the grenade so it follows it in flight, raised 0.03
            // along the grenade's local up axis.
            GameObject _smokeObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/Prefab/WeaponEffect/fx_smoke_grenade")) as GameObject;
            _smokeObj.transform.parent = transform;
            _smokeObj.transform.localPosition = new Vector3(0, 0.03f, 0);
        }

        protected virtual void Explode(Vector3 position)
        {
            // Damage uses the position argument, while the effects below are placed at
            // transform.position.
            DealDamage(position, HitBoxPos.Body);
            if (this.gameObject != null)
            {
                // The object is only hidden here; Detonate still has steps to run on it, and
                // destruction waits for DestroyRoutine.
                EngineUtil.ShowObj(this.gameObject, false);
            }

            EffectBox _effectBox3 = EffectDatabase.GetWeaponEffect(this.ItemWeapon.ItemTypeId, EffectType.ET_Hit, TextureType.TX_Wall);
            if(EffectDatabase.ValidBox(_effectBox3))
            {
                GameObject go1 = _effectBox3.Prefab;
                if (go1 != null)
                {
                    GameObject go = UnityEngine.Object.Instantiate(go1, transform.position, Quaternion.identity);
                    EngineUtil.AutoDestroyEffectObj(go);
                }
            }

            EffectBox _effectBox2= EffectDatabase.GetWeaponEffect(this.ItemWeapon.ItemTypeId, EffectType.ET_Hit2, TextureType.TX_Wall);
            if(EffectDatabase.ValidBox(_effectBox2))
            {
                GameObject go1 = _effectBox2.Prefab;
                if (go1 != null)
                {
                    // Only a prefab with a Projector component is placed as a decal; other prefabs
                    // are skipped.
                    if (go1.GetComponent<Projector>() != null)
                    {
                        GameObject go = Instantiate(go1);
                        if (lastHit != null)
                        {
                            // The projector faces into the surface given by lastHit's normal. When
                            // lastHit is null, it points along the grenade's local down instead.
                            go.transform.forward = -lastHit.normal;
                        }
                        else
                        {
                            go.transform.forward = -transform.up;
                        }

                        // The decal is pushed out along its own facing by mEffectRange; e.g.
                        // grenade at (0,1,0), facing (0,-1,0), range 0.5 gives (0,0.5,0).
                        go.transform.position = transform.position + go.transform.forward * mEffectRange;
                        EngineUtil.AutoDestroyEffectObj(go);
                    }
                }
            }
            // Runs after the common effects and gets the position argument, not
            // transform.position.
            SpawnEffect(position);
        }

        /// <summary>
        /// Spawns a grenade type's own blast effect, after the common hit effects.
        /// </summary>
        protected virtual void SpawnEffect(Vector3 hitPoint)
        {
        }

        /// <summary>
        /// Runs when the fuse is lit (Deploy).
        /// </summary>
        protected virtual void OnActivated()
        {
        }

        /// <summary>
        /// Runs after the blast, at its position (only if the local player sees it when
        /// needsVisibility is set); by default it runs OnDetonate().
        /// </summary>
        protected virtual void OnDetonate(Vector3 explodePos)
        {
            // The default forwards to the parameterless overload, so subclasses can override
            // either one.
            OnDetonate();
        }

        protected virtual void OnDetonate()
        {
        }

        /// <summary>
        /// Shakes the main camera when it is within its shake distance of the blast.
        /// </summary>
        private void ShakeCamera(Vector3 position)
        {
            CameraShakeEffect cseff = Cameras.MainCameraShakeEffect;
            // The comparison is strict: a blast exactly at AffectDistance does not shake.
            if (cseff != null && Vector3.Distance(position, cseff.transform.position) < cseff.AffectDistance)
            {
                cseff.DoShake();
            }
        }

        /// <summary>
        /// Whether the local player's pawn has a line of sight to the position.
        /// </summary>
        private bool IsSeenByPlayer(Vector3 position)
        {
            PlayerController controller = PlayerController.TheController;
            // The null checks short-circuit, so HasLineOfSight is never given a missing pawn.
            return controller != null && controller.MyPawn != null && HasLineOfSight(position, controller.MyPawn);
        }

        protected bool HasLineOfSight(Vector3 Position,PawnBase target)
        {

            // First ray goes from the blast to the target's CenterPosition; one clear ray is
            // enough.
            if (EngineUtil.CheckCanSee(GameLevel, Position, target.CenterPosition - Position))
            {
                return true;
            }

            // Player pawns get three more rays, aimed at feet, head and mid height; e.g.
            // PawnHeight 1.8 gives offsets 0, 1.8 and 0.9 above Position.
            if (target is PlayerPawnBase)
            {
                PlayerPawnBase PlayerTarget = target as PlayerPawnBase;
                List<Vector3> PlayerPosList = new List<Vector3>();
                PlayerPosList.Add(new Vector3(0, 0, 0));
                PlayerPosList.Add(new Vector3(0, PlayerTarget.PawnHeight, 0));
                PlayerPosList.Add(new Vector3(0, PlayerTarget.PawnHeight/2, 0));

                foreach(Vector3 RelativPos in PlayerPosList)
                {
                    if (EngineUtil.CheckCanSee(GameLevel, Position, PlayerTarget.Position + RelativPos - Position))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        protected void DealDamage(Vector3 Position, HitBoxPos hitPos)
        {
            float multiRate = 1;
            // When there is no weapon or isTargeting is set, the blast deals no damage at all.
            if (this.ItemWeapon == null || isTargeting)
            {
                return;
            }

            

            PlayerPawnBase player = GetInstigatorPlayer();
            // Damage is computed once for the whole blast and applied in full to every target;
            // e.g. PropDamageA 10, PropPropertyParam 2, PropDamageB 5 gives 25.
            float damage = this.ItemWeapon.PropDamageA * player.UseProperty.PropPropertyParam + this.ItemWeapon.PropDamageB;

            // Targets are all gathered before any damage is dealt, so every check sees the pawns
            // as they were before this blast.
            Dictionary<AIPawn, float> AIPawnTargets = new Dictionary<AIPawn, float>();
            foreach (AIPawn targetAI in GameLevel.GetPawnsAlive<AIPawn>())
            {
                if (targetAI == null || !EngineUtil.IsA(targetAI.GetType(), targetType))
                    continue;
                //Range check
                float dis = targetAI.GetDistanceTo(Position);
                // The range test is strict: a pawn exactly at Range is not hit.
                if (dis >= this.ItemWeapon.Range)
                {
                    continue;
                }
                //Attack Teammate check
                if (targetAI.IsTeammate(player))
                {
                    continue;
                }
                //Target Dead check
                if( targetAI.Dead)
                {
                    continue;
                }
                ////see 
                if (!HasLineOfSight(Position,targetAI))
                {
                    continue;
                }

                AIPawnTargets.Add(targetAI, dis);
            }

            // One GUID is shared by every hit of this blast, on pawns and attackables alike.
            long BulletGuid = BulletGUID.GenerateBulletGUID();

            foreach (KeyValuePair<AIPawn, float> item in AIPawnTargets)
            {
                // Each pooled DamageParam is popped, used and pushed back within one pass; the Pop
                // and PushBack calls must stay paired.
                DamageParam param = DamageParam.Pop();
                param.SetParam(Position,
                    
                               Vector3.Normalize(item.Key.Position - Position),
                                damage * multiRate,
                                AttackerType.AT_Player,
                                player,
                                this.ItemWeapon.ItemTypeId,
                                hitPos,
                                0,
                                BulletGuid,
                                0,
                                0
                            );
                item.Key.TakeDamage(param);
                param.PushBack();
            }


             // Second pass over attackable objects: only death and range are checked, with no
             // type, teammate or line-of-sight filter, and damage goes through FireDamage tagged
             // AT_AI.
             List<IAttackable> TargetList = AttackalbeList.GetAttackableList();

            foreach (IAttackable target in TargetList)
            {
                if(target.IsDead())
                {
                    continue;
                }

                Vector3 Pos = target.GetPosition();
                float dis = Vector3.Distance(Position, Pos);
                if (dis >= this.ItemWeapon.Range)
                {
                    continue;
                }

                //Do Damage
                DamageParam param = DamageParam.Pop();
                param.SetParam(Position, Vector3.Normalize(Pos - Position), damage * multiRate,
                                AttackerType.AT_AI,
                                player,
                                this.ItemWeapon.ItemTypeId,
                                hitPos,
                                0,
                                BulletGuid,
                                0,
                                0
                              );
                GameLevel.GetGamePlay().FireDamage(target.GetGameObject().transform, param);
                param.PushBack();
            }
        }

        public void Deploy()
        {
            // OnActivated runs in the same frame the fuse starts; calling Deploy twice starts two
            // fuses, but mExploded lets only the first one detonate.
            Coroutine c = StartCoroutine(FuseRoutine());
            OnActivated();
        }

        protected IEnumerator FuseRoutine()
        {
            yield return new WaitForSeconds(fuseDelay);
            // Detonates wherever the grenade is when the fuse ends.
            Detonate(transform.position);
            yield break;
        }

        //funcs
        protected void Detonate(Vector3 position)
        {
            if (mExploded)
            {
                return; //避免反坦克炸弹,多次爆炸
            }

            // The flag is set before Explode, so a Detonate call made during the blast returns at
            // once.
            mExploded = true;
            Explode(position);
            if (bImpactEarthquake)
            {
                ShakeCamera(position);
            }
            // With needsVisibility false, OnDetonate always runs; otherwise it needs a clear line
            // from the blast to the local player's pawn.
            if (!needsVisibility || IsSeenByPlayer(position))
            {
                OnDetonate(position);
            }
            Coroutine c = StartCoroutine(DestroyRoutine());
        }

        protected IEnumerator DestroyRoutine()	//Timed Dead
        {
            // Destroy is delayed to the end of the frame, after the effects above have been
            // spawned.
            yield return new WaitForEndOfFrame();
            Destroy();
        }
    }

}
