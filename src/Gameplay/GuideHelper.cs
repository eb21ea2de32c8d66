using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Keeps what the in-level guide points the player at: the current guide object, the NPCs that
    /// are always guided to, the objects whose guide is finished and the objects shown or hidden by
    /// the tutorial. Tick recomputes the nav path from the player to the current guide object;
    /// BakeScene forces that after the walkable areas changed.
    /// </summary>
    public class GuideHelper
    {
        private static GuideHelper sInstance;

        private GameObject mCurrentGuide;
        private bool mShowCurrentGuide;
        private Dictionary<GameObject, bool> mNpcs = new Dictionary<GameObject, bool>();
        private List<GameObject> mFinished = new List<GameObject>();
        private List<GameObject> mShowGos = new List<GameObject>();
        private List<GameObject> mHiddenGos = new List<GameObject>();
        private NavMeshPath mGuidePath = new NavMeshPath();
        private bool mGuidePathValid;
        private bool mDirty;

        public static GuideHelper Instance()
        {
            if (sInstance == null)
            {
                sInstance = new GuideHelper();
            }
            return sInstance;
        }

        public static GuideHelper Get() { return Instance(); }
        public static GuideHelper GetInstance() { return Instance(); }

        public void SetCurrentGuide(GameObject go, bool show)
        {
            mCurrentGuide = go;
            mShowCurrentGuide = show;
            mFinished.Remove(go);
            mDirty = true;
        }

        public void ClearCurrentGuide()
        {
            mCurrentGuide = null;
            mShowCurrentGuide = false;
            mGuidePathValid = false;
        }

        /// <summary>
        /// The guide to go is done; it stops being the current guide.
        /// </summary>
        public void FinishTaskGuide(GameObject go)
        {
            if (!mFinished.Contains(go))
            {
                mFinished.Add(go);
            }
            if (mCurrentGuide == go)
            {
                ClearCurrentGuide();
            }
        }

        public void AddNpc(GameObject go, bool show)
        {
            mNpcs[go] = show;
        }

        public void RemoveNpc(GameObject go)
        {
            mNpcs.Remove(go);
        }

        public void AddShowGo(GameObject go)
        {
            mHiddenGos.Remove(go);
            if (!mShowGos.Contains(go))
            {
                mShowGos.Add(go);
            }
        }

        public void HideGameObject(GameObject go, bool hide)
        {
            if (hide)
            {
                mShowGos.Remove(go);
                if (!mHiddenGos.Contains(go))
                {
                    mHiddenGos.Add(go);
                }
            }
            else
            {
                AddShowGo(go);
            }
        }

        /// <summary>
        /// The walkable areas changed: the guide path is recomputed now (force) or on the next tick.
        /// </summary>
        public void BakeScene(bool force)
        {
            mDirty = true;
            if (force)
            {
                UpdateGuidePath();
            }
        }

        /// <summary>
        /// Per-frame update while the level runs.
        /// </summary>
        public void Tick()
        {
            if (mDirty || mCurrentGuide != null)
            {
                UpdateGuidePath();
            }
        }

        private void UpdateGuidePath()
        {
            mDirty = false;
            mGuidePathValid = false;
            if (mCurrentGuide == null || GameBase.GamePlay.Instance == null || GameBase.PlayerController.TheController == null || GameBase.PlayerController.TheController.MainPawn == null)
            {
                return;
            }
            Vector3 from = GameBase.PlayerController.TheController.MainPawn.Position;
            int mask = GameBase.GamePlay.Instance.NavMeshManager.GetNavMeshMask(GameBase.NavMeshManager.NavMeshMaskType.NaviArrowWin);
            mGuidePathValid = NavMesh.CalculatePath(from, mCurrentGuide.transform.position, mask, mGuidePath);
        }

        /// <summary>
        /// Forgets everything; called when the level ends.
        /// </summary>
        public void Clear()
        {
            ClearCurrentGuide();
            mNpcs.Clear();
            mFinished.Clear();
            mShowGos.Clear();
            mHiddenGos.Clear();
            mDirty = false;
        }
    }
}
