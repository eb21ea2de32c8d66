/*
 * Flies the grenade by hand in Update: every spiralDpTime seconds of world clock it casts a ray
 * along velocity for the distance covered since the last step, sorts the hits by distance and
 * passes them in order to HandleBulletHit. The first hit that counts runs OnParticleCollision,
 * which spawns the spark, applies pooled damage to the hit pawn or an attackable parent, then
 * starts destruction and hides the object. If nothing stops it, the grenade moves to the end of
 * the ray and velocity gains angularVelocity times the elapsed time. Explode is overridden with an
 * empty body.
 */
using System;
using UnityEngine;
using GameBase;
using GameAI;
using Gameplay;
using LocalGame.Weapon.Projectile;

namespace GameVehicle
{
    /// <summary>
    /// 榴弹类
    /// </summary>
    internal sealed class TurretGrenade : LocalGame.Weapon.Projectile.Grenade
    {
        /// <summary>
        /// Acceleration of the flight, added to the velocity every step.
        /// </summary>
        Vector3 angularVelocity;

        /// <summary>
        /// Time of the last flight step; negative until the first Update.
        /// </summary>
        float spiralStartTime = -1f;

        /// <summary>
        /// Seconds between two flight steps.
        /// </summary>
        public float spiralDpTime;

        /// <summary>
        /// The trail of the grenade's prefab; the turret grenade flies without it.
        /// </summary>
        public GameObject trail;

        /// <summary>
        /// Layers the flight sweep hits: all but the hidden-bullet layer.
        /// </summary>
        static class Constant
        {
            /// <summary>
            /// 1 &lt;&lt; HIDE_BULLET sets only that layer's bit, and ~ flips every bit, so the
            /// raycast tests every layer except that one.
            /// </summary>
            public static readonly int MASK_TERRAIN_OBJECT_NOT_LAYERBULLET = ~(1 << LayerDefine.HIDE_BULLET);
        }

        public TurretGrenade()
        {
            // With the acceleration zero, velocity keeps its value from step to step and the path
            // is a straight line.
            angularVelocity = new Vector3(0, 0, 0);
            spinSpeed = 0;
            targetType = typeof( AIPawn );
        }
		
		WeaponBase weapon;
		/// <summary>
		/// OnParticleCollision writes DamageTraceStart and DamageTraceDir through this property, so
		/// it must be assigned before the first hit.
		/// </summary>
		public new WeaponBase Weapon
		{
			get { return weapon; }
			set { weapon = value; }
		}
		
        /// <summary>
        /// Seconds, measured on Time.time from startTime, which stays -1 until the first Update.
        /// </summary>
        float life = 30; // 生存时间
        float startTime = -1;
        /// <summary>
        /// Returning true ends the sweep for this step. A character controller collider returns false.
        /// </summary>
        protected bool HandleBulletHit(RaycastHit rhit, float flySpeed, float deltaTime, long vpBSeqID)
        {
			// 未命中
			if (rhit.collider is CharacterController )
			{
				// 只有碰到挂载了hitboxflag 的角色才算命中
				return false;
			}
			
			HitBoxFlag flag = rhit.collider.GetComponent<HitBoxFlag>();
			if (flag != null)
			{
				// A hit box owned by the firing player ends the sweep without damage and without
				// zeroing velocity, so the grenade neither hurts anyone nor moves during this
				// step.
				if( flag.Owner == GetInstigatorPlayer() )
					return true;
			}
			
			OnParticleCollision(rhit.collider, rhit.normal, rhit.point, vpBSeqID);
			// With velocity zeroed, Update's magnitude check fails from now on, so no later step
			// runs, including the lifetime check.
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
			return true;
		}			
		
		private void OnParticleCollision(Collider other, Vector3 normal, Vector3 hitPt, long vpBSeqID)
		{
			// This runs before the caller zeroes velocity, so velocity.normalized is still the
			// direction of flight.
			Weapon.DamageTraceStart = hitPt;
			Weapon.DamageTraceDir = velocity.normalized;
			
			//有可能穿透子弹command到达该客户端时，被瞄准者已通过floater反馈回来死了
			HitBoxPos hitBox = HitBoxPos.Body;
			AIPawn pawnHitted;
			HitBoxFlag box = other.GetComponent<HitBoxFlag>();
			// A hit box gives both the pawn and the body part; otherwise the pawn is looked up in
			// the parents and the part stays Body.
			if (box != null && box.Owner != null)
			{
				pawnHitted = box.Owner as AIPawn;
				hitBox = box.Pos;
				
			}
			else
			{
				pawnHitted = EngineUtil.GetComponentInParent<AIPawn>(other.transform);
			}
			
			GameWeapon.ShotSpark.Spawn(hitPt, normal, pawnHitted, other, this.ItemWeapon.ItemTypeId);
			
			PlayerPawnBase shooter = GetInstigatorPlayer();
			// 扣血
			float damage = this.ItemWeapon.Damage;
			// The parameter comes from a pool and goes back to it after TakeDamage.
			DamageParam param = DamageParam.Pop();
			param.SetParam(hitPt, velocity.normalized, damage, AttackerType.Player, shooter, this.ItemWeapon.ItemTypeId, hitBox, 4, vpBSeqID, 1, 1);
			// If there is no pawn or it is dead, damage goes to an AttackalbeObj in the parents;
			// if there is none, nothing is damaged.
			if( pawnHitted == null || pawnHitted.Dead)
			{
				AttackalbeObj obj = EngineUtil.GetComponentInParent<AttackalbeObj>(other.transform);
				if( obj != null)
				{
					obj.TakeDamage(param);
				}
			}
			else
			{
				pawnHitted.TakeDamage(param);
			}
			
			param.PushBack();
			
			StartCoroutine( DestroyRoutine() );
						
			if(gameObject != null)
				EngineUtil.ShowObj(gameObject, false);
		}
		
		protected override void Explode(Vector3 normal )
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();
			
			// Removes the trail object so the turret grenade flies without it.
			Destroy(trail);
			trail = null;
		}

        /// <summary>
        /// 进行 直线还是抛物线的运动
        /// </summary>
        public void Update()
        {
            // Two clocks are in use: startTime on Time.time for the lifetime, spiralStartTime on
            // the world clock for the steps.
            if (startTime < 0)
                startTime = Time.time;
            if (spiralStartTime < 0)
            {
                spiralStartTime = ClockSource.GetWorldSecond();
            }

            // Example: spiralDpTime 0.05 and last step at 10.00; at 10.03 nothing happens, and at
            // 10.06 deltaTime is 0.06 and the grenade moves velocity times 0.06.
            if (ClockSource.GetWorldSecond() >= spiralStartTime + spiralDpTime)
            {
                if (velocity.magnitude > 0.1f)
                {
                    float deltaTime = ClockSource.GetWorldSecond() - spiralStartTime;
                    spiralStartTime = ClockSource.GetWorldSecond();
                     
                    Vector3 selfPos = gameObject.transform.position;
                    Vector3 newPos = gameObject.transform.position + velocity * deltaTime;
                    // This is the step length, |velocity| times deltaTime; for example 50 units/s
                    // over 0.06 s gives a 3-unit ray.
                    float speed = Vector3.Distance(newPos, selfPos);
                    //发射这一时刻生成一个唯一ID，用于确定射中的对方是否收到 
                    long vpBSeqID = BulletGUID.GenerateBulletGUID();

                    RaycastHit[] hits = Physics.RaycastAll(selfPos, velocity.normalized, speed, Constant.MASK_TERRAIN_OBJECT_NOT_LAYERBULLET);
                    if (hits.Length > 1)
                    {
                        // AABBtest 不需要排序，可以直接算最短那个
                        // 不可以直接用Physics.Raycast， 这个返回第一个与某collider相交的结果（不是最短的结果）,导致被穿透的子弹可能产生非距离决定的碰撞
                        System.Array.Sort(hits, (a, b) => Vector3.Distance(a.point, selfPos)
                                              .CompareTo(Vector3.Distance(b.point, selfPos)));
                    }
                    bool movebl = true;
                    foreach (RaycastHit hit in hits)
                    {
                        // The grenade's own collider lies on the ray and is skipped.
                        if (hit.collider.gameObject == gameObject)
                        {
                            continue;
                        }
                        // 穿透子弹(按道理应该可以用collider.isTrigger判断)
                        if(HandleBulletHit(hit, speed, deltaTime, vpBSeqID))
                        {
                            // After a damaging hit velocity is zero and stays so; only the owner's
                            // hit box case still changes velocity here.
                            if (velocity != Vector3.zero)
                            {
                                velocity += angularVelocity * deltaTime;
                            }
                            movebl = false;
                            break;
                        }
                        continue;
                    }
					if(movebl)
					{
                        transform.position = newPos;
                        velocity = velocity + angularVelocity * deltaTime;
					}
					
					#region 定时消失
					// This check only runs when a step is taken.
					if( Time.time >  startTime + life )
					{
						Destroy();
					}//end if
					#endregion
                }
            }
        }
    }
}
