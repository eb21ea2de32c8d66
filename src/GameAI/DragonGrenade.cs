/*
 * Implements the explosive thrown by the dragon boss. It can detonate four ways: a raycast hit
 * during its flight step, a 0.5-second fuse started on its first Update, an enemy within two
 * units, or its own destruction. Detonate runs at most once. It applies flat area damage through
 * Explode, hides the object, shakes the camera when close and destroys the grenade. The grenade
 * also gets hit points and a collider so it can itself be damaged.
 */
using UnityEngine;
using System.Collections;
using GameBase;
using LocalGame.Weapon;
using Gameplay;

namespace GameAI
{
    public class DragonGrenade:LocalGame.Weapon.Projectile.ThrowableObject
    {
        //boss 使用
        private bool isStartExplosion = false;
        /// <summary>
        /// isAutoInit records that the fuse has started; isAutoDestroy records that destruction is
        /// under way, so Detonate does not call Destroy again.
        /// </summary>
        private bool isAutoInit = false;
        private bool isAutoDestroy = false;
        private string explosionObjName = "Weapon/SkillBullet/HAL_Explosion";
        private string spfxName = "Effect/WAN_XIAOGUOJI_plot/HAL_boss_baozha";
        private float _damage;
        private float _damageDistance = 5;
#region 属性
        public float Damage {
            get{ return _damage;}
            set{_damage = value;}
        }
#endregion
        public override void Initialize ()
        {
            base.Initialize ();
            assetPath = explosionObjName;
            ResKit.ObjCache.StartDownload (new string[] { explosionObjName , spfxName},
                                           SpawnMesh, null, ResKit.ObjCache.CacheType.UNSAFE_LOW,
                                           ResKit.ABContainer.GetABPathType (ResKit.ResGroup.DEFAULT), false);

            AttackalbeObjEmpty aoe = this.gameObject.AddComponent<AttackalbeObjEmpty> ();
            // Requires Owner to be an AIdragonLv1; the grenade's hit points are a tenth of the
            // dragon's, so a 5000-health dragon throws grenades with 500.
            aoe.SetMaxHP (((AIdragonLv1)Owner).MaxHealth * 0.1f);
            SphereCollider sc = this.gameObject.AddComponent<SphereCollider> ();

            // Moving the grenade onto the bullet layer lets the ray in CustomGravity see other
            // bullets as well as terrain and move blocks.
            EngineUtil.ChangeLayer (this.gameObject, ELayer.Grenade);
        }

        /// <summary>
        /// Processes the hit.
        /// </summary>
        protected override void CustomGravity (Vector3 start,Vector3 end){
            // 在boss释放死亡特效后不能invoke,故而射线检测
            float dis = Vector3.Distance (end, start);
            bool isExplosion = false;
            // Casts along the velocity direction for the length of this step only, so anything
            // crossed between start and end counts.
            RaycastHit[] hitAll = Physics.RaycastAll(start, this.velocity.normalized, dis, 1 << ELayer.Grenade 
                | 1 << ELayer.Default | 1 << ELayer.IgnoreRaycastBlockPlayer);
            
            if (hitAll.Length >1)
            {
                System.Array.Sort(hitAll, delegate (RaycastHit left, RaycastHit right) {
                    return left.distance.CompareTo (right.distance);
                });
            }
            
            foreach(RaycastHit info in hitAll)
            {
                // The grenade's own collider is on the Grenade layer too, so it is skipped; any
                // other hit is enough to detonate.
                if (info.collider.gameObject != this.gameObject)
                {
                    isExplosion =  true;
                    break;
                }
            }
          
            if (isExplosion)
            {
                Detonate ();
            }
        }

        protected virtual void Explode()
        {               
            // 播放特效
            UnityEngine.Object explosionIndicator = ResKit.ObjCache.GetObj (spfxName);
            if (explosionIndicator != null) {
                GameObject spfxPrefab = GameObject.Instantiate (explosionIndicator, this.transform.position, this.transform.rotation) as GameObject;
                EngineUtil.AutoDestroyEffectObj (spfxPrefab);
            }
            explosionIndicator = null;

            // 计算玩家伤害
            long bulletGUID = BulletGUID.GenerateBulletGUID ();
            foreach(PawnBase pawnOther in GameLevel.GetActors<PawnBase>())
            {
                PawnBase pawnSelf = Owner as PawnBase;
                if(pawnOther == null || pawnOther.Dead || pawnOther.IsTeammate (pawnSelf))
                    continue;

                // Distance is measured to the body's surface and clamped at zero: a pawn centered
                // 5.5 units away with radius 0.6 measures 4.9 and is hit. Inside 5 units it takes
                // the full Damage, with no falloff.
                float dist = Mathf.Max(Vector3.Distance (pawnOther.CenterPosition, Position) - pawnOther.BodyRadius, 0f);
                //计算伤害
                if(dist >= _damageDistance)
                    continue;
                DamageParam damageParam = DamageParam.Pop();
                damageParam.SetParam(Position, Vector3.Normalize(pawnOther.Position - Position), Damage,
                    AttackerType.PAWN, pawnSelf, 1, HitBoxPos.Body, 100, bulletGUID, 1, 1);

                pawnOther.TakeDamage (damageParam);
                // The parameter object comes from a pool and is returned after TakeDamage.
                damageParam.PushBack();
            }
        }

        protected void Detonate()
        {
            // Guards against re-entry from the fuse, proximity, raycast and OnDestroy paths.
            if (isStartExplosion)
                return;
            
            isStartExplosion = true;

            Explode ();
            if (this.gameObject != null)
                EngineUtil.ShowObj (gameObject, false);

            CameraShakeEffect cseff = Cameras.MainCameraShakeEffect;
            if (cseff != null) {
                if (Vector3.Distance (Position, cseff.transform.position) < cseff.AffectDistance) {
                    cseff.DoShake ();
                }
            }

            if (!isAutoDestroy) {
                isAutoDestroy = true;
                Destroy ();
            }
        }

        public void OnDestroy()
        {
            // Set first, so the Detonate call below does not call Destroy on an object already
            // being destroyed.
            isAutoDestroy = true;

            if (!isStartExplosion) {
                Detonate ();
            }
        }

        IEnumerator DelayDoExplosion()
        {
            yield return new WaitForSeconds (0.5f);
            Detonate ();
        }

        public void Update()
        {
            base.Update();

            if (!isAutoInit) {
                isAutoInit = true;
                StartCoroutine(DelayDoExplosion ());   
            }
            
            
            PawnBase pawn = Owner as PawnBase;
            
            if(pawn != null){
                float dis = MathConsts.FarAwayDistance ;
                Entity2 minDisTarget = AgentTracker.FindNearestEnemy (this.Position, pawn.Team, out dis);
                if(minDisTarget !=null){
                    // dis is filled by FindNearestEnemy, which judges enemies against the owner's
                    // team.
                    if(dis < 2.0f)
                    {
                        Detonate ();
                    }
                }
                
            }
        }
    }
}
