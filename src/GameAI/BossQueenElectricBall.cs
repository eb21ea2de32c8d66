/*
 * Defines three pawns for a queen boss. The electric ball moves forward along the nav mesh and
 * kills itself when an enemy comes within range or after a fixed delay, whichever happens first.
 * The tower disables its brain and fires projectiles at the local player's pawn until one of them
 * dies. A static counter is shared by all towers: each new tower adds to it, each death subtracts
 * from it, and it wakes the first queen when it reaches zero. The projectile converts its launch
 * parameters into a flight time and a linear height curve.
 */
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameAI
{
    //女王炸弹球：本体是电流弹
    public class BossQueenElectricBall : AIbomber
    {
        /// <summary>
        /// Set true in the constructor and returned by IsInvincible, so the ball cannot be damaged
        /// until dostrike resets it right before calling Kill.
        /// </summary>
        bool isHideHP;

        public BossQueenElectricBall()
        {
            isHideHP = true;
        }

        BossQueen bossQueen;

        /// <summary>
        /// The HP bar is never hidden, whatever isHideHP holds.
        /// </summary>
        public override bool IsHideHPBar { get { return false; } }
        public BossQueen Queen { get { return bossQueen; } set { bossQueen = value; } }

        public override bool IsInvincible()
        {
            return isHideHP;
        }

        protected override void InitializeAnimation(Animation _animation)
        {
            // The name anchor is the ball's own transform, set before the base initialisation
            // runs.
            namePosition = Transform;
            base.InitializeAnimation(_animation);
        }

        /// <summary>
        /// The two coroutines run side by side: FindTarget strikes after a fixed delay, and
        /// ZappedMove may strike earlier when an enemy comes within range.
        /// </summary>
        protected override void InitStats()
        {
            base.InitStats();
            playerEntity.Behavior.efl = ConstantTable.nif(34070);
            playerEntity.Behavior.efm = ConstantTable.nif(34074);
            playerEntity.Behavior.efp = ConstantTable.ayn(34078) != 0;
            playerEntity.Behavior.eez = ConstantTable.nif(34082);

            //启动一个携程来设置闪的位置
            StartCoroutine(ZappedMove());
            StartCoroutine(FindTarget());
        }

        private IEnumerator FindTarget()
        {
            yield return new WaitForSeconds(ConstantTable.nif(231514));
            dostrike();
        }

        void dostrike()
        {
            isHideHP = ConstantTable.ayn(34086) != 0;
            // The ball kills itself with a fresh bullet id, using the ItemBuff attacker type and
            // no instigator.
            playerEntity.Kill(BulletGUID.GenerateBulletGUID(), AttackerType.ItemBuff, null);
        }

        //持续关注场景中角色位置
        IEnumerator ZappedMove()
        {
            // Waits while the nav agent exists but is disabled. A null agent skips the wait
            // entirely.
            while (NavAgent != null && !NavAgent.enabled)
                yield return new WaitForSeconds(ConstantTable.nif(231542));

            // Each pass waits one interval, and the loop ends once the ball is dead or has struck.
            while (!Dead)
            {
                yield return new WaitForSeconds(ConstantTable.nif(231550));

                if (NavAgent != null)
                {
                    bool flag = ConstantTable.ayn(231558) != 0;
                    float dis = ConstantTable.nif(231562);
                    //最近目标
                    Entity2 target = AgentTracker.FindNearestEnemy(Position, Team, out dis);
                    // The out parameter overwrites dis with the distance to the nearest enemy. The
                    // behavior's eez value is the strike range, and break ends the coroutine after
                    // striking.
                    if (target != null && dis <= playerEntity.Behavior.eez)
                    {
                        flag = ConstantTable.ayn(231566) != 0;
                        dostrike();
                        break;
                    }
                    // Otherwise the ball probes a point ahead along its facing and snaps it to the
                    // nav mesh. It computes a path there and accepts the point only when the
                    // path's final corner lies close to the snapped point, which filters out
                    // unreachable probes.
                    if (!flag)
                    {
                        //继续延伸
                        Vector3 dest = Position + Transform.forward * ConstantTable.nif(231570);
                        NavMeshPath path = new NavMeshPath();
                        NavMeshHit hit;
                        if (NavMesh.SamplePosition(dest, out hit, ConstantTable.nif(231574),
                            NavAgent.walkableMask))
                        {
                            if (NavMesh.CalculatePath(Position, hit.position, NavAgent.walkableMask, path))
                            {
                                if (path.corners.Length > ConstantTable.ayn(231578))
                                {
                                    if (Vector3.Distance(path.corners[path.corners.Length - ConstantTable.ayn(231582)], hit.position) < ConstantTable.nif(231586))
                                    {
                                        dest = hit.position;
                                        // Keeps the ball's current height on the new wander point,
                                        // then sets Stat27.
                                        dest.y = Position.y;
                                        playerEntity.Behavior.WanderPoint = dest;
                                        playerEntity.Status.SetBool(StatId.Stat27, ConstantTable.ayn(231590) != 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }

    //女王开的“炮台”
    public class BossQueenTower : AIPawn
    {
        public static void ResetTowerCount()
        {
            // Static, so this resets the count shared by every tower.
            towerCount = ConstantTable.ayn(34098);
        }

        protected override void OnDeath()
        {
            base.OnDeath();
            // Subtracts this tower from the shared count. Only when the count hits zero and a
            // queen exists is the first queen in the list woken.
            towerCount -= ConstantTable.ayn(34102);
            List<BossQueen> queenList = GameLevel.GetActors<BossQueen>();
            if (queenList.Count > ConstantTable.ayn(34106) && towerCount == 0)
                queenList[ConstantTable.ayn(34110)].AwakeAction();
        }

        /// <summary>
        /// Shared by all towers and kept across instances until ResetTowerCount is called.
        /// </summary>
        static int towerCount = 0;

        protected override void InitializeAnimation(Animation _animation)
        {
            namePosition = Transform;
            base.InitializeAnimation(_animation);
            // The brain's state machine is stopped, so the tower acts only through Spitter.
            playerEntity.EntityBrain.StopMachine();

            // Each tower adds to the shared count during its animation setup.
            towerCount += ConstantTable.ayn(34114);

            StartCoroutine(Spitter());
        }

        //射击
        private IEnumerator Spitter()
        {
            // When more towers than the table value exist at start, this tower waits once before
            // its first shot.
            if (towerCount > ConstantTable.ayn(231614))
                yield return new WaitForSeconds(ConstantTable.nif(231618));

            // Captured once. The loop ends when the tower dies, or when the player or their pawn
            // is missing or dead.
            var player = GameBase.PlayerController.TheController;

            while (!Dead && player != null && player.MyPawn != null && !player.MyPawn.Dead)
            {
                BossQueenTowerProjectile bullet = GameLevel.Spawn<BossQueenTowerProjectile>(this, Position, Quaternion.identity, ConstantTable.ayn(231626) != 0, null);
                // Aims at the player's position at the moment of firing, with the tower's attack
                // value as damage.
                bullet.SetParams(playerEntity.GetAtk(), ConstantTable.nif(231630), player.MyPawn.Position, ConstantTable.ayn(231634), ConstantTable.nif(231638));
                yield return new WaitForSeconds(ConstantTable.nif(231642));
            }
        }

    }


    //女王射击工具
    public class BossQueenTowerProjectile : AISpitProjectile
    {
        public BossQueenTowerProjectile()
        {
            // Fixes the attacker kind, model path and impact effect path for every tower
            // projectile.
            attackerKind = AttackerType.BossQueenTowerBullet;

            modelPath = StringTable.ays(30611);
            impactEffectPath = StringTable.ays(30704);
        }

        public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
        {
            // The time argument becomes the flight duration, which is also the end time of the
            // height curve.
            flightDuration = time;

            blastDamage = inDamage;
            blastRadius = inRadius;
            targetPosition = dest;
            sourceItemId = inItemUniqueId;

            Vector3 pos = transform.position;
            // The height falls linearly from the launch height to dest.y minus arcHeight. For
            // example, a launch at y 3, a target at y 0 and an arcHeight of 1 end at y -1.
            heightCurve = AnimationCurve.Linear(ConstantTable.nif(34118), pos.y, flightDuration, dest.y - arcHeight);
        }
    }





}
