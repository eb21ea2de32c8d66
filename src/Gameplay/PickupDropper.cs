using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// 掉落物的加载与投放
    /// </summary>
    public sealed partial class PickupDropper : ObClassBase
    {
        private static PickupDropper mInstance;
        private float mLastDropTime;
        private bool mLoaded;
        private Dictionary<PickupObj.PickupType, PickupTemplate> mTemplates = new Dictionary<PickupObj.PickupType, PickupTemplate>();
        private List<PickupObj> mActivePickups = new List<PickupObj>();

        /// <summary>
        /// How near (m) a pawn must be to collect a pickup, before the outland's extra radius.
        /// </summary>
        private const float PickupReach = 1f;

        private PickupDropper()
        {
        }

        public static PickupDropper Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PickupDropper();
                }
                return mInstance;
            }
        }

        public static PickupDropper GetInstance() { return Instance; }

        /// <summary>
        /// Loads the pickup prefabs and makes their pools; once per level, until destroyPool.
        /// </summary>
        public void initializePool()
        {
            if (mLoaded)
            {
                return;
            }
            mLoaded = true;
            PickupLoader loader = new PickupLoader();
            loader.urlList = PickupObj.PickupObjURLs;
            loader.owner = this;
            ResKit.ObjCache.StartDownload(loader.urlList, loader.LoadTemplates, null, ResKit.ObjCache.CacheType.GamePlay);
        }

        public void destroyPool()
        {
            foreach (PickupTemplate template in mTemplates.Values)
            {
                template.Clear();
            }
            mTemplates.Clear();
            mActivePickups.Clear();
            mLoaded = false;
        }

        /// <summary>
        /// Per frame: the pickups that are gone go back to their pools.
        /// </summary>
        public void update()
        {
            for (int i = mActivePickups.Count - 1; i >= 0; i--)
            {
                PickupObj pickup = mActivePickups[i];
                if (pickup.ShouldBeDestroyed)
                {
                    mActivePickups.RemoveAt(i);
                    mTemplates[pickup.Type].Recycle(pickup);
                }
            }
        }

        /// <summary>
        /// Drops count pickups of the type carrying the item at pos.
        /// </summary>
        public void PickUp(Vector3 pos, PickupObj.PickupType type, string itemId, int count = 1)
        {
            CoroutineUtil.StartCoroutine(DropPickups(type, pos, count, CastUtil.ParseUint(itemId, 0)));
        }

        /// <summary>
        /// The pawn collects the dropped pickups that can be picked up and lie within PickupReach
        /// plus radius of it.
        /// </summary>
        public void CheckCacheNeedPickUp(GameBase.Pawn pawn, float radius)
        {
            foreach (PickupObj pickup in mActivePickups)
            {
                if (pickup.CanPickedUp() && Vector3.Distance(pickup.Position, pawn.Position) <= PickupReach + radius)
                {
                    pawn.PickUp(pickup);
                    pickup.PickedUpObj();
                }
            }
        }

        /// <summary>
        /// A pickup of the type from its pool, or null when the type has no pool or the pool is
        /// used up.
        /// </summary>
        private PickupObj SpawnPickup(PickupObj.PickupType type)
        {
            PickupTemplate template;
            if (!mTemplates.TryGetValue(type, out template))
            {
                return null;
            }
            return template.Spawn();
        }

        /// <summary>
        /// 逐个投放掉落物
        /// </summary>
        private IEnumerator DropPickups(PickupObj.PickupType type, Vector3 pos, int count, uint itemId)
        {
            // Drops are spawned one per iteration with a random 0.05 to 0.15 second pause, so a
            // count of 5 spreads over roughly 0.25 to 0.75 seconds instead of landing in one
            // frame.
            PickupObj pickup = null;
            for (int i = 0; i < count; i++)
            {
                pickup = SpawnPickup(type);
                // SpawnPickup may return null; that slot is skipped but the pause still runs, so fewer
                // than count pickups can appear.
                if (pickup != null)
                {
                    pickup.ItemTypeId = itemId;
                    pickup.GameObj.SetActive(true);
                    // Each drop starts one unit above pos, expires after 30 seconds and is pushed
                    // with force 200.
                    pickup.DroppedAside(pos + Vector3.up * 1.0f, 30.0f, 200.0f);
                    mActivePickups.Add(pickup);
                    mLastDropTime = Time.timeSinceLevelLoad;
                }
                yield return new WaitForSeconds(Random.Range(0.05f, 0.15f));
            }
        }

        private sealed class PickupLoader
        {
            internal string[] urlList;
            internal PickupDropper owner;

            internal void LoadTemplates()
            {
                // Empty URLs, missing cached objects and objects without a PickupObj are skipped
                // silently.
                for (int i = 0; i < urlList.Length; i++)
                {
                    if (string.IsNullOrEmpty(urlList[i]))
                        continue;

                    GameObject obj = ResKit.ObjCache.GetObj(urlList[i]) as GameObject;
                    if (obj == null)
                        continue;

                    PickupObj pickup = obj.GetComponent<PickupObj>();
                    if (pickup == null)
                        continue;

                    // Dictionary.Add throws if two URLs yield the same pickup type, so each type
                    // must appear once.
                    owner.mTemplates.Add(pickup.Type, new PickupTemplate(obj, 4, 20));
                }
            }
        }
    }
}
