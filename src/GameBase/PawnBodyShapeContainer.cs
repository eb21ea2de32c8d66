/*
 * Keeps one PawnBodyShape per body shape id for a pawn and tracks which one is active.
 * ChangeBodyShape creates a shape and starts its loading the first time its id is requested,
 * reuses it afterwards, and then notifies the pawn. Visibility and raycast changes reach only the
 * active shape, while the others are forced hidden with their raycast layers restored. Init must
 * be called first, and Destroy releases every cached shape.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    public class PawnBodyShapeContainer
    {
        private PlayerPawnBase mOwnerPawn;
        /// <summary>
        /// Null until the first ChangeBodyShape, and null again after Destroy.
        /// </summary>
        private PawnBodyShape mUseBodyShape;
        private Dictionary<int, PawnBodyShape> mDic = new Dictionary<int, PawnBodyShape>();

        public PawnBodyShapeContainer()
        {
          
        }
        public PawnBodyShape UseBodyShape 
        {
            get
            {
                return this.mUseBodyShape;
            }
        }
        public void Init(PlayerPawnBase pawn)
        {
            mOwnerPawn = pawn;
        }

        public void Destroy()
        {
            mUseBodyShape = null;
            foreach (KeyValuePair<int, PawnBodyShape> kv in mDic)
            {
                kv.Value.Uinit();
            }
            mDic.Clear();
        }

        /// <summary>
        /// An id that is already cached reuses its loaded instance, so only a new id starts a
        /// download. Exactly the requested shape is marked enabled.
        /// </summary>
        public void ChangeBodyShape(int bodyShapeId)
        {
            if (mOwnerPawn == null)
            {
                Debug.LogError("尚未初始化BodyShapeContainer");
                return;
            }
            if (!mDic.ContainsKey(bodyShapeId))
            {
                mUseBodyShape = new PawnBodyShape();
                mUseBodyShape.Init(bodyShapeId, mOwnerPawn);
                mDic.Add(bodyShapeId, mUseBodyShape);
            }
            foreach (PawnBodyShape val in mDic.Values)
            {
                if (bodyShapeId == val.BodyShapeId)
                {
                    val.Enable = true;
                    mUseBodyShape = val;
                }
                else val.Enable = false;
            }
            mOwnerPawn.OnChangeBodyShape();
        }
        public void Update()
        {
            if (UseBodyShape != null)
                UseBodyShape.Update();
        }
        /// <summary>
        /// mUseBodyShape is read inside the loop. That loop runs only when the dictionary has
        /// entries, and any entry means ChangeBodyShape has set it.
        /// </summary>
        public void ShowObj(bool show)
        {

            foreach (PawnBodyShape val in mDic.Values)
            {
                if (mUseBodyShape.BodyShapeId == val.BodyShapeId)
                {
                    val.ShowObj(show);
                }
                else
                {
                    val.ShowObj(false);
                }
            }
        }
        public void IgnoreRaycast(bool ignore)
        {
            foreach (PawnBodyShape val in mDic.Values)
            {
                if (mUseBodyShape.BodyShapeId == val.BodyShapeId)
                {
                    val.IgnoreRaycast(ignore);
                }
                else
                {
                    val.IgnoreRaycast(false);
                }
            }
        }
    }
}
