/*
 * Builds the third-person weapon models for a character. WeaponAttachment3rd reads appearance rows
 * from the "Weapon_App_3rd" table, downloads up to three mesh resources and instantiates them once
 * loaded. It parents the main mesh to the hand bone in its T-pose or to the back bone in its
 * B-pose. LoadAttachmentResources fills mMeshResNames, mBoneIndex and both poses, and
 * OnAllDownloadFinish relies on those fields, so the callback must follow that call. Two small
 * components store a time scale and an item type id on game objects, and the item type id is
 * stamped onto every EffectPoint of the main mesh.
 */
using System;
using UnityEngine;

namespace GameBase
{    //动作缩放，动画播放速度改用这个
    sealed class AnimationTimeScale : MonoBehaviour, ObNPMemberBase
    {
        /// <summary>
        /// Only stored here; this class applies no scaling itself.
        /// </summary>
        private float _timeScale;

        public AnimationTimeScale()
        {
        }

        public float TimeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }
    }

    public class WeaponItemType : MonoBehaviour, ObNPMemberBase
    {
        /// <summary>
        /// Set in OnAllDownloadFinish to the owning weapon's item type id, on each EffectPoint
        /// object of the main mesh.
        /// </summary>
        private int _itemTypeId;

        public WeaponItemType()
        {
        }

        public int ItemTypeId
        {
            get { return _itemTypeId; }
            set { _itemTypeId = value; }
        }
    }

    public class WeaponAttachment3rd : WeaponAttachment
    {
        const int INVALID_INDEX = 1;
        /// <summary>
        /// One slot per mesh part; slot 0 is the main mesh that gets a bone and poses, while slots
        /// 1 and 2 are only instantiated.
        /// </summary>
        string[] mMeshResNames = new string[3];
        private int mBoneIndex = INVALID_INDEX;
        GameObject[]		mMeshObjs = new GameObject[3];
        /// <summary>
        /// The T-pose is the in-hand placement and the B-pose the on-back placement; both are read
        /// from the table row when filling slot 0.
        /// </summary>
        AttachmentTransform mTPose = new AttachmentTransform();
        AttachmentTransform mBPose = new AttachmentTransform();

        public WeaponAttachment3rd()
        {
        }

        public override GameObject[] MeshObjs
        {
            get
            {
                return mMeshObjs;
            }
        }

        protected override void LoadAttachmentResources(ItemWeapon itemWeapon)
        {
            // 1. Get resource names
            for (int i = 0; i < mMeshResNames.Length; ++i)
            {
                // Clearing first means a missing appearance leaves every name null, and
                // OnAllDownloadFinish skips null names.
                mMeshResNames[i] = null;
            }

            CSVTable table = CSVTableBundle.Load("Weapon_App_3rd");

            int appearance_id = INVALID_INDEX;
            // The owner's left-hand third-view attachment uses the left hand bone and
            // LeftHandModel; any other attachment uses the right hand and AppearanceId.
            if (owner.ThirdViewWeaponLeftHand == this)
            {
                mBoneIndex = CliUtils.LeftHandIndex;
                appearance_id = owner.ItemWeapon.LeftHandModel;
            }
            else
            {
                mBoneIndex = CliUtils.RightHandIndex;
                appearance_id = owner.ItemWeapon.AppearanceId;
            }

            for (int i = 0; i < 3; ++i)
            {
                // An appearance_id of zero or less reads nothing, so no names are set and the
                // poses keep their earlier values.
                if (appearance_id > 0)
                {
                    // 1. Get resource names
                    mMeshResNames[i] = table[appearance_id]["Resource_" + i.ToString()];

                    // 2. Get T-pose transform info
                    if (i == 0)
                    {
                        this.mTPose.scale = new Vector3(CastUtil.ParseFloat(table[appearance_id]["TScaleX"]),
                                                        CastUtil.ParseFloat(table[appearance_id]["TScaleY"]),
                                                        CastUtil.ParseFloat(table[appearance_id]["TScaleZ"]));

                        this.mTPose.position = new Vector3(CastUtil.ParseFloat(table[appearance_id]["TPosX"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["TPosY"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["TPosZ"]));

                        this.mTPose.rotation = new Vector3(CastUtil.ParseFloat(table[appearance_id]["TRotX"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["TRotY"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["TRotZ"]));

                        // 3. Get B-pose transform info
                        this.mBPose.scale = Vector3.one;

                        this.mBPose.position = new Vector3(CastUtil.ParseFloat(table[appearance_id]["BPosX"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["BPosY"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["BPosZ"]));

                        this.mBPose.rotation = new Vector3(CastUtil.ParseFloat(table[appearance_id]["BRotX"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["BRotY"]),
                                                           CastUtil.ParseFloat(table[appearance_id]["BRotZ"]));


                    }
                }
            }

            // 3. Load models into memory
            ResKit.ObjCache.StartDownload(mMeshResNames, this.OnAllDownloadFinish, null, ResKit.ObjCache.CacheType.CACHE_BUNDLE, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.ResGroupType_Param), true);

        }
        public void OnAllDownloadFinish()
        {
            // If this object compares equal to null by the time the download finishes, nothing is
            // instantiated.
            if (this == null)
            {
                return;
            }
            // Load models here
            for (int i = 0; i < 3; ++i)
            {
                if (mMeshResNames[i] != null)
                {
                    // Both null and empty names are skipped, so missing table entries leave that
                    // slot empty.
                    if (mMeshResNames[i] != string.Empty)
                    {
                        UnityEngine.Object objRes = ResKit.ObjCache.GetObj(mMeshResNames[i]);

                        if (objRes != null)
                        {
                            mMeshObjs[i] = (GameObject)GameObject.Instantiate(objRes);
                            
                        }
                    }
                }
            }

            Transform[] allTrans = new Transform[3];
            // Only slot 0 gets a bone; allTrans[1] and allTrans[2] stay null, so meshes in those
            // slots end up with no parent. When WeaponBones is null, slot 0 is left unparented
            // too.
            allTrans[0] = owner.Instigator.WeaponBones == null
                        ? null
                        : owner.Instigator.WeaponBones[mBoneIndex];
            mTrans0 = allTrans[0];
            if (mMeshObjs[0] != null)
            {
                // Resets the world placement before parenting; the local T-pose values set below
                // then define the final placement relative to the bone.
                mMeshObjs[0].transform.position = Vector3.zero;
                mMeshObjs[0].transform.rotation = Quaternion.identity;
                mMeshObjs[0].transform.localScale = Vector3.one;
            }
            // 3. Set join points
            for (int i = 0; i < 3; ++i)
            {
                if (mMeshObjs[i] == null)
                    continue;

                mMeshObjs[i].transform.parent = allTrans[i];
            }

            // 4. Set transform data
            if (mMeshObjs[0] != null)
            {
                mMeshObjs[0].transform.localScale = this.mTPose.scale;
                mMeshObjs[0].transform.localPosition = this.mTPose.position;
                mMeshObjs[0].transform.localRotation = Quaternion.Euler(this.mTPose.rotation);
                mMeshObjs[0].name = this.name + "_" + mMeshObjs[0].name;
                #region Game Logic - Item Type
                // Each EffectPoint under the main mesh gets a WeaponItemType component carrying
                // the weapon's item type id.
                EffectPoint[] points = mMeshObjs[0].GetComponentsInChildren<EffectPoint>();
                foreach (EffectPoint p in points)
                {
                    WeaponItemType itypeId = p.gameObject.AddComponent<WeaponItemType>();
                    itypeId.ItemTypeId = owner.ItemWeapon.ItemTypeId;
                    
                }
                #endregion
            }

            // 5. Check pose
            this.SetVisible(mIsVisible);

        }
        public void PutOnBack(bool isBack)
        {
            // SetVisible(true) first attaches the mesh to the hand, and the block below then moves
            // it to the back bone; with false the mesh is only detached.
            this.SetVisible(isBack);
            if (isBack)
            {
                if (mMeshObjs[0] != null)
                {
                    mMeshObjs[0].transform.parent = owner.Instigator.WeaponBoneBack;
                    mMeshObjs[0].transform.localScale = mBPose.scale;
                    mMeshObjs[0].transform.localPosition = mBPose.position;
                    mMeshObjs[0].transform.localRotation = Quaternion.Euler(mBPose.rotation);
                }
            }
        }

        public override void SetVisible(bool isVisible)
        {
            base.SetVisible(isVisible);
            if (mMeshObjs[0] != null)
            {
                if (isVisible)
                {
                    // A visible mesh goes to the "Weapon" layer and back into the hand T-pose, and
                    // the animation event handler is told the weapon's item type id.
                    EngineUtil.ChangeLayer(mMeshObjs[0], LayerMask.NameToLayer("Weapon"));
                    mMeshObjs[0].transform.parent = owner.Instigator.WeaponBones == null
                                                  ? null
                                                  : owner.Instigator.WeaponBones[mBoneIndex];

                    mMeshObjs[0].transform.localScale = this.mTPose.scale;
                    mMeshObjs[0].transform.localPosition = this.mTPose.position;
                    mMeshObjs[0].transform.localRotation = Quaternion.Euler(this.mTPose.rotation);

                    AnimEventHandler aeh = owner.Instigator.GetAnimEventHandler();
                    if (aeh != null)
                    {
                        aeh.SetWeaponInfo(owner.ItemWeapon.ItemTypeId, 0);
                    }
                }
                else
                {
                    // Hiding only detaches the main mesh here; its layer is left unchanged.
                    mMeshObjs[0].transform.parent = null;
                }
            }
        }

        public void OnDestroy()
        {
            // Each mesh is detached before it is destroyed, and its slot is cleared so later calls
            // see it empty.
            for (int i = 0; i < 3; ++i)
            {
                if (mMeshObjs[i] != null)
                {
                    mMeshObjs[i].transform.parent = null;
                    UnityEngine.Object.Destroy(mMeshObjs[i]);
                    mMeshObjs[i] = null;
                }
            }
        }
        /// <summary>
        /// rotation holds Euler angles in degrees, converted with Quaternion.Euler whenever a pose
        /// is applied.
        /// </summary>
        private struct AttachmentTransform
        {
            public Vector3 scale;
            public Vector3 position;
            public Vector3 rotation;
        }
    }
}
