using System.Collections.Generic;
using UnityEngine;
using CSVData;
using GameAI;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Spawns the level's NPCs. The scene's NpcStartPoints become spawn points that action groups
    /// switch on and off; the waves of the step table (NpcStepList) spawn at the points of the
    /// registered AIPosZones, never more alive at once than the step allows. When every NPC of a
    /// step has been spawned and has died, the step's listeners are called.
    /// </summary>
    public class NpcSpawnPointHost
    {
        /// <summary>
        /// Called when all NPCs of a step are dead; returning true unregisters the listener.
        /// </summary>
        public delegate bool StepAiAllDeadNotify();

        private List<NpcSpawnPoint> mSpawnPoints = new List<NpcSpawnPoint>();
        private List<AIPosZone> mPosZones = new List<AIPosZone>();
        private Dictionary<int, List<StepAiAllDeadNotify>> mStepAiAllDeadNotify = new Dictionary<int, List<StepAiAllDeadNotify>>();
        private List<AIPawn> mDivided = new List<AIPawn>();

        private NpcStepListData mStepData;
        private int mStep;
        private bool mStepPaused;
        private uint mNormalSpawned;
        private uint mEliteSpawned;
        private float mLastStepSpawnTime;

        private int mRandomGroupId;
        private int mRandomTargetId;

        public NpcSpawnPointHost()
        {
        }

        /// <summary>
        /// The spawn group picked for the endless mode's boss rounds.
        /// </summary>
        public int RandomGroupId
        {
            get { return mRandomGroupId; }
            set { mRandomGroupId = value; }
        }

        /// <summary>
        /// The kill target picked for the endless mode's random rounds.
        /// </summary>
        public int RandomTargetId
        {
            get { return mRandomTargetId; }
            set { mRandomTargetId = value; }
        }

        /// <summary>
        /// Makes a spawn point of every NpcStartPoint in the scene; all start switched off.
        /// </summary>
        public void Load()
        {
            foreach (NpcStartPoint startPoint in Object.FindObjectsOfType<NpcStartPoint>())
            {
                NpcSpawnPoint point = new NpcSpawnPoint();
                point.LoadData(startPoint);
                mSpawnPoints.Add(point);
            }
        }

        public void Clear()
        {
            mSpawnPoints.Clear();
            mPosZones.Clear();
            mStepAiAllDeadNotify.Clear();
            mDivided.Clear();
            mStepData = null;
            mStep = 0;
            mStepPaused = false;
        }

        /// <summary>
        /// Switches on the points of a start group; with randomCount above 0 only that many of them,
        /// picked at random.
        /// </summary>
        public void ActiveByGroupId(int startGroupId, int randomCount)
        {
            List<NpcSpawnPoint> group = mSpawnPoints.FindAll(point => point.StartGroupId == startGroupId);
            while (randomCount > 0 && group.Count > randomCount)
            {
                group.RemoveAt(Random.Range(0, group.Count));
            }
            foreach (NpcSpawnPoint point in group)
            {
                point.Active();
            }
        }

        public void PauseByGroupId(int startGroupId)
        {
            foreach (NpcSpawnPoint point in mSpawnPoints)
            {
                if (point.StartGroupId == startGroupId)
                {
                    point.Disable();
                }
            }
        }

        /// <summary>
        /// Stops the running step from spawning more; its NPCs stay.
        /// </summary>
        public void PauseCurrentStep()
        {
            mStepPaused = true;
        }

        /// <summary>
        /// Starts wave step of the outland level from the step table; a step without a row spawns
        /// nothing.
        /// </summary>
        public void ActiveByStep(int outlandLevelId, SecureInt step)
        {
            mStep = SecureInt.ToInt(step);
            mStepData = NpcStepList.Instance.GetNpcStepListDataByStep(outlandLevelId, mStep);
            mStepPaused = false;
            mNormalSpawned = 0;
            mEliteSpawned = 0;
            mLastStepSpawnTime = 0f;
        }

        public void RegistPosZone(AIPosZone zone)
        {
            if (!mPosZones.Contains(zone))
            {
                mPosZones.Add(zone);
            }
        }

        public void UnRegistPosZone(AIPosZone zone)
        {
            mPosZones.Remove(zone);
        }

        public void RegistStepAiAllDeadNotify(int step, StepAiAllDeadNotify notify)
        {
            if (!mStepAiAllDeadNotify.ContainsKey(step))
            {
                mStepAiAllDeadNotify.Add(step, new List<StepAiAllDeadNotify>());
            }
            mStepAiAllDeadNotify[step].Add(notify);
        }

        /// <summary>
        /// A pawn split off parent (a spawned minion) counts for the parent's step.
        /// </summary>
        public void InjectAiDivision(AIPawn child, AIPawn parent)
        {
            if (child != null && parent != null && IsStepPawn(parent))
            {
                mDivided.Add(child);
            }
        }

        /// <summary>
        /// Called when an NPC dies; the last death of a fully spawned step calls its listeners.
        /// </summary>
        public void InjectAiDead(AIPawn pawn)
        {
            if (!IsStepPawn(pawn))
            {
                return;
            }
            mDivided.Remove(pawn);
            if (IsStepFullySpawned() && GetStepAlive(pawn.GameLevel, pawn).Count == 0)
            {
                NotifyStepAiAllDead(mStep);
            }
        }

        /// <summary>
        /// True for an NPC of the running step, spawned by it or split off one of them.
        /// </summary>
        private bool IsStepPawn(AIPawn pawn)
        {
            NpcSpawnData data = pawn.SpawnData;
            return mDivided.Contains(pawn) || (data != null && data.SpawnByStep && data.OutlandStepId == mStep);
        }

        /// <summary>
        /// The living NPCs of the running step, leaving out except.
        /// </summary>
        private List<AIPawn> GetStepAlive(Gameplay.SwitchRegistry level, AIPawn except)
        {
            return level.GetActors<AIPawn>().FindAll(pawn => pawn != except && !pawn.Dead && IsStepPawn(pawn));
        }

        public void Tick(Gameplay.SwitchRegistry level)
        {
            foreach (NpcSpawnPoint point in mSpawnPoints.ToArray())
            {
                point.OnTick(level);
            }
            TickStep(level);
        }

        private bool IsStepFullySpawned()
        {
            return mStepData == null || (mNormalSpawned >= mStepData.MaxNormalNpcCnt && mEliteSpawned >= mStepData.MaxEliteNpcCnt);
        }

        /// <summary>
        /// Spawns the next NPC of the running step at a random point of the registered zones, once
        /// that point's interval has passed and while fewer than MaxLiveCnt are alive.
        /// </summary>
        private void TickStep(Gameplay.SwitchRegistry level)
        {
            if (mStepData == null || mStepPaused || IsStepFullySpawned())
            {
                return;
            }
            if (GetStepAlive(level, null).Count >= mStepData.MaxLiveCnt)
            {
                return;
            }
            List<AIPosPoint> points = new List<AIPosPoint>();
            foreach (AIPosZone zone in mPosZones)
            {
                if (zone != null && zone.GetNpcStartPoints() != null)
                {
                    points.AddRange(zone.GetNpcStartPoints());
                }
            }
            if (points.Count == 0)
            {
                return;
            }
            AIPosPoint posPoint = points[Random.Range(0, points.Count)];
            if (Time.time - mLastStepSpawnTime < posPoint.SpawnInterval)
            {
                return;
            }

            bool elite = mNormalSpawned >= mStepData.MaxNormalNpcCnt;
            int npcId = PickNpc(elite ? mStepData.EliteNpcList : mStepData.NormalNpcList);
            if (elite)
            {
                mEliteSpawned++;
            }
            else
            {
                mNormalSpawned++;
            }
            mLastStepSpawnTime = Time.time;
            if (npcId != 0)
            {
                posPoint.SpawnNpc(npcId, level, mStep);
            }
            if (IsStepFullySpawned() && GetStepAlive(level, null).Count == 0)
            {
                NotifyStepAiAllDead(mStep);
            }
        }

        /// <summary>
        /// Picks an NPC id from the pool by its weights; 0 for an empty pool.
        /// </summary>
        private static int PickNpc(List<GenNpcData> pool)
        {
            if (pool == null || pool.Count == 0)
            {
                return 0;
            }
            uint total = 0;
            foreach (GenNpcData entry in pool)
            {
                total += entry.NpcProb;
            }
            if (total == 0)
            {
                return (int)pool[Random.Range(0, pool.Count)].NpcId;
            }
            float roll = Random.Range(0f, total);
            foreach (GenNpcData entry in pool)
            {
                if (roll < entry.NpcProb)
                {
                    return (int)entry.NpcId;
                }
                roll -= entry.NpcProb;
            }
            return (int)pool[pool.Count - 1].NpcId;
        }

        private void NotifyStepAiAllDead(int step)
        {
            List<StepAiAllDeadNotify> notifies;
            if (!mStepAiAllDeadNotify.TryGetValue(step, out notifies))
            {
                return;
            }
            foreach (StepAiAllDeadNotify notify in notifies.ToArray())
            {
                if (notify())
                {
                    notifies.Remove(notify);
                }
            }
        }
    }
}
