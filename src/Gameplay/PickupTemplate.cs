using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The pool of one pickup type: instances of the pickup prefab, some made at once, at most
    /// maxCount in all; a spent pickup comes back and is dropped again.
    /// </summary>
    public sealed class PickupTemplate
    {
        private GameObject mPrefab;
        private int mMaxCount;
        private List<PickupObj> mAll = new List<PickupObj>();
        private Stack<PickupObj> mFree = new Stack<PickupObj>();

        public PickupTemplate(GameObject prefab, int initCount, int maxCount)
        {
            mPrefab = prefab;
            mMaxCount = maxCount;
            for (int i = 0; i < initCount; i++)
            {
                mFree.Push(Create());
            }
        }

        private PickupObj Create()
        {
            GameObject obj = Object.Instantiate(mPrefab);
            PickupObj pickup = obj.GetComponent<PickupObj>();
            mAll.Add(pickup);
            return pickup;
        }

        /// <summary>
        /// A free pickup, or null when all maxCount are out.
        /// </summary>
        public PickupObj Spawn()
        {
            if (mFree.Count > 0)
            {
                return mFree.Pop();
            }
            if (mAll.Count >= mMaxCount)
            {
                return null;
            }
            return Create();
        }

        public void Recycle(PickupObj pickup)
        {
            pickup.GameObj.SetActive(false);
            mFree.Push(pickup);
        }

        public void Clear()
        {
            foreach (PickupObj pickup in mAll)
            {
                if (pickup != null)
                {
                    Object.Destroy(pickup.gameObject);
                }
            }
            mAll.Clear();
            mFree.Clear();
        }
    }
}
