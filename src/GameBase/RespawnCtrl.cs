/*
 * Respawns the owning player pawn either at once or after a delay counted down in Update.
 * RespawnDelay stores the type and reason and arms mRespawnTimer with one second plus the
 * gameplay's respawn time; Update subtracts frame time and, once the timer reaches zero, calls
 * RespawnNow with the stored values. RespawnNow picks a pose: Here keeps the current pose,
 * FixPoint uses the gameplay's stored start index, and other types take the first start point of
 * the pawn's camp, or the default point when no list exists. It then moves the pawn with
 * ServerSetPos and calls Respawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    public class RespawnCtrl : MonoBehaviour, ObNPMemberBase
    {
        private PlayerPawnBase mOwnerPawn;
        private RespawnType mRespawnType;
        private RespawnReason mRespawnReason;
        /// <summary>
        /// A value of -1 means no respawn is pending; Update only counts down while the timer is
        /// zero or above.
        /// </summary>
        private float mRespawnTimer = -1f;

        /// <summary>
        /// Looks up the PlayerPawnBase on the same GameObject and caches it; while none exists the
        /// field stays null and the lookup repeats on every call.
        /// </summary>
        protected PlayerPawnBase GetOwnerPawn()
        {
            if (mOwnerPawn == null)
                mOwnerPawn = gameObject.GetComponent<PlayerPawnBase>();
            return mOwnerPawn;
        }

        /// <summary>
        /// Returns null when any link from owner to level to gameplay to StartPointManager is
        /// missing.
        /// </summary>
        private List<StartPointData> GetStartPointList()
        {
            if (GetOwnerPawn() == null ||
                GetOwnerPawn().GameLevel == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null ||
                GetOwnerPawn().GameLevel.GetGamePlay().StartPointManager == null)
                return null;
            PlayerStartPointManager mStartPointManager = GetOwnerPawn().GameLevel.GetGamePlay().StartPointManager;
            return mStartPointManager.GetList(GetOwnerPawn().mCampIndex);
        }

        /// <summary>
        /// Falls back to index 0 when the chain is missing; RespawnNow still range-checks the
        /// result.
        /// </summary>
        private int GetLastStartPoint()
        {
            if (GetOwnerPawn() == null ||
                GetOwnerPawn().GameLevel == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null ||
                GetOwnerPawn().GameLevel.GetGamePlay().TicketGuard == null)
                return 0;
            return GetOwnerPawn().GameLevel.GetGamePlay().TicketGuard.StartPointIndex;
        }

        private float GetSuperTime()
        {
            if (GetOwnerPawn() == null ||
                GetOwnerPawn().GameLevel == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null)
                return 0f;
            return GetOwnerPawn().GameLevel.GetGamePlay().GetSuperTime(GetOwnerPawn());
        }


        /// <summary>
        /// For example, a gameplay respawn time of 4 gives a 5 second delay; with the chain missing
        /// the delay is 1 second.
        /// </summary>
        private float GetRespawnTime()
        {
            if (GetOwnerPawn() == null ||
                GetOwnerPawn().GameLevel == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null ||
                GetOwnerPawn().GameLevel.GetGamePlay() == null)
                return 1f;
            return 1f + GetOwnerPawn().GameLevel.GetGamePlay().GetRespawnTime(GetOwnerPawn());
        }

        private StartPointData GetDefaultStartPoint(List<StartPointData> points)
        {
            if (points == null)
                return StartPointData.DefaultPoint;
            return points[0];
        }

        public void RespawnNow(RespawnType respawnType, RespawnReason reason)
        {
            // Returns without touching mRespawnTimer, so a countdown armed earlier keeps running.
            if (respawnType == RespawnType.NoRespawn)
                return;

            if (respawnType != RespawnType.Here)
            {
                // Kept as the pose when no start point list is available.
                StartPointData pos = StartPointData.DefaultPoint;
                List<StartPointData> starts = GetStartPointList();
                if (starts != null)
                {
                    if (respawnType == RespawnType.FixPoint)
                    {
                        int fix_index = GetLastStartPoint();
                        // With 3 points, index 2 gives starts[2], while index 3 or -1 falls back
                        // to the first point.
                        if (fix_index >= 0 && fix_index < starts.Count)
                            pos = starts[fix_index];
                        else
                            pos = GetDefaultStartPoint(starts);
                    }
                    else
                    {
                        pos = GetDefaultStartPoint(starts);
                    }
                }

                GetOwnerPawn().ServerSetPos(pos.Pos, pos.Rot, pos.VehicleNpcId);
            }
            else
            {
                // Re-applies the pawn's own position and rotation with vehicle id 0.
                GetOwnerPawn().ServerSetPos(GetOwnerPawn().Position, GetOwnerPawn().Rotation, 0);
            }

            GetOwnerPawn().Respawn(reason);
            // Disarms the timer so an earlier RespawnDelay cannot trigger a second respawn.
            mRespawnTimer = -1f;
        }

        public void RespawnDelay(RespawnType respawnType, RespawnReason reason)
        {
            if (respawnType == RespawnType.NoRespawn)
                return;

            mRespawnType = respawnType;
            mRespawnReason = reason;
            mRespawnTimer = GetRespawnTime();

            // Runs one countdown step at once; with a 1 second delay and deltaTime 0.02 the timer
            // becomes 0.98.
            Update();
        }

        public enum RespawnType : int
        {
            NoRespawn = -1,
            FixPoint = 0,
            RandomPoint = 1,
            NORMAL = RandomPoint,
            Here = 2
        }

        /// <summary>
        /// 玩家复活
        /// </summary>
        public void Update()
        {
            if (mRespawnTimer >= 0f)
            {
                mRespawnTimer -= Time.deltaTime;
                if (mRespawnTimer <= 0f)
                {
                    // Cleared before RespawnNow so the countdown cannot fire again.
                    mRespawnTimer = -1f;
                    RespawnNow(mRespawnType, mRespawnReason);
                }
            }
        }
    }
}
