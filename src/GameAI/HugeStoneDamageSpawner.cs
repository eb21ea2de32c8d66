/*
 * Spawns a timed row of stone effects along a horizontal direction from a start point, one every
 * interval. Each stone gets a trigger box whose world bounds select the non-teammate, living pawns
 * to damage. Pawns hit by earlier stones in the same cast are recorded and skipped, so each pawn
 * is hit at most once per cast. Begin must run right after AddComponent to supply the attacker,
 * template, position and direction. After the last stone the component destroys its own
 * GameObject.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

//力魔座驾的巨石召唤生成器
namespace GameAI
{
    public class HugeStoneDamageSpawner : MonoBehaviour
    {
        GameBase.PawnBase attacker;         // 发出技能的对象
        GameObject effectTemplate;          // 石头特效的模版
        Vector3 startPos;               //开始的位置
        Vector3 dir;                    // 方向
        /// <summary>
        /// The number of stones to spawn before Finish is called.
        /// </summary>
        int SpawnCnt=ConstantTable.ayn(34454);
        float SpawnInterval=ConstantTable.nif(34458);  // 召唤间隔时间

        float damagePerEffect;           // 每一石头造成的伤害
        /// <summary>
        /// The cast-wide record of pawns already hit. DamageCalculate declares a local list with
        /// the same name and reaches this one through this.sufferList.
        /// </summary>
        List<GameBase.PawnBase> sufferList = new List<GameBase.PawnBase>();   // 已受伤害的对象列表
        int count = 0;                  // 创建次数(和SpawnCnt比较)
        float timer = ConstantTable.nif(34462);


        public void Begin(GameBase.PawnBase attacker, GameObject effect, Vector3 startPos, Vector3 dir)
        {
            this.attacker = attacker;
            this.effectTemplate = effect;
            this.startPos = startPos;
            this.dir = dir;

            // Damage is read only from an AIBossStoner attacker. For any other attacker,
            // damagePerEffect stays 0.
            if (attacker is AIBossStoner)  // 通过类型匹配
            {
                // 获得每一个石头造成伤害
                damagePerEffect = ((AIBossStoner)attacker).HugeStoneDmg;
            }

            // Re-arms the first delay and the stone counter for this cast.
            timer = ConstantTable.nif(34378);
            count = ConstantTable.ayn(34382);
        }

        private void Finish()
        {
            attacker = null;
            effectTemplate = null;
            sufferList.Clear();
            // Clears the references and destroys the host GameObject created by the caster.
            Destroy(this.gameObject);
        }


        public void Update()
        {

            // Spawning happens only while the timer is at or above the table value and fewer than
            // SpawnCnt stones exist.
            if (timer >= ConstantTable.nif(34386))
            {
                if (count < SpawnCnt)
                {
                    timer -= Time.deltaTime;
                    if (timer <= ConstantTable.nif(34394))
                    {
                        // 召唤一个石头
                        Vector3 pos = startPos + count * dir.normalized * ConstantTable.nif(34398);
                        List<GameBase.PawnBase> tmpAllSuffer = Spawn(pos, damagePerEffect);
                        // 将列表的东西加入record
                        foreach (GameBase.PawnBase suffer in tmpAllSuffer)
                        {
                            // Merges this stone's victims into the cast-wide record that later
                            // stones check.
                            if (sufferList.IndexOf(suffer) == ConstantTable.ayn(34402))
                            {
                                sufferList.Add(suffer);
                            }
                        }

                        // 下次召唤时间
                        timer = SpawnInterval;

                        count++;
                        if (count == SpawnCnt)
                        {
                            // Finish runs in the same frame as the final stone.
                            Finish();
                        }

                    }

                }
            }
        }

        /// <summary>
        /// 召唤石头
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="damage"></param>
        /// <returns>返回受害者列表</returns>
        private List<GameBase.PawnBase> Spawn(Vector3 pos, float damage)
        {
            // 产生特效
            GameObject go = Instantiate(effectTemplate, pos, Quaternion.identity);

            // 获得boxCollider
            BoxCollider box = go.AddComponent<BoxCollider>();
            // The trigger box is centered on the effect, with its size taken from the table.
            box.isTrigger = ConstantTable.ayn(34410) != 0;
            box.center = Vector3.zero;
            box.size = new Vector3(ConstantTable.nif(34414), ConstantTable.nif(34418), ConstantTable.nif(34422));
            // 调整前方向
            go.transform.forward = new Vector3(dir.x, go.transform.forward.y, dir.z);

            // 销毁处理
            EngineUtil.AutoDestroyEffectObj(go);

            // Damage is worked out immediately from this new box, in the same frame it is created.
            return DamageCalculate(box, damage);
        }


        // 造成伤害，并返回受害者列表
        private List<GameBase.PawnBase> DamageCalculate(Collider collider, float damage)
        {
            // 产生受害者列表
            List<GameBase.PawnBase> sufferList = new List<GameBase.PawnBase>();
            foreach (GameBase.PawnBase child in GameFlow.GetLevelData().GetActors<GameBase.PawnBase>())
            {
                if (child == null)
                    continue;
                // Skips teammates of the attacker, dead pawns, pawns in their last-shot effect and
                // pawns already hit in this cast.
                if (child.IsTeammate(attacker) || child.Dead || child.IsInLastShotEffect)
                    continue;
                if (this.sufferList.IndexOf(child) != ConstantTable.ayn(34426))
                    continue;

                // 范围计算
                if (!collider.bounds.Contains(child.Position))
                    continue;
                sufferList.Add(child);
            }

            // Every pawn hit by this stone shares one bullet id.
            long bulletId = BulletGUID.GenerateBulletGUID();
            // 造成伤害
            foreach (var child in sufferList)
            {
                // 计算damage
                var _dps = damage;
                DamageParam damageParam = DamageParam.Pop();
                // The damage source is the attacker, with the AoeSkill attacker type, hit at the
                // stone's position and pushed straight up.
                damageParam.SetParam(collider.transform.position, UnityEngine.Vector3.up, _dps, AttackerType.AoeSkill, attacker, 0, HitBoxPos.LeftHand, 0, bulletId, 0, 0);
                child.TakeDamage(damageParam);
                damageParam.PushBack();

            }

            // Returns only this stone's victims, which Update then merges into the cast-wide
            // record.
            return sufferList;
        }


    }
}
