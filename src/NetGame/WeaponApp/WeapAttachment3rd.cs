/*
 * Builds the third-person model in two steps: LoadConfig picks the appearance row for the slot,
 * reads the hand (T) and back (B) poses and starts the download, and OnAllDownloadFinish
 * instantiates the model, finds its muzzle-flash bone and then runs the ready callback. IsVisible
 * and PutOnBack move the instance between entries of the carrier's WeaponBones through SetPose. A
 * visibility set before the download ends is only stored in the base flag and is applied once the
 * instance exists. OnDestroy removes the instance.
 */
using UnityEngine;
using ShareCode.AC;

namespace NetGame.WeaponApp
{
    /// <summary>
    /// Third-person weapon model on the carrier's hand bone (EquipState.RH or LH), posed from the
    /// "Weapon_App_3rd" table row of the weapon's appearance; PutOnBack moves it to the back bone
    /// with the B-pose. The ready callback runs once the model is built.
    /// </summary>
    public class WeapAttachment3rd : WeapAttachment
    {
        /// <summary>
        /// Slot index given to LoadConfig, reused as the WeaponBones index when the model is shown:
        /// 0 for RH, 1 for LH.
        /// </summary>
        private int mBoneIndex;

        private string mMeshResName;

        /// <summary>
        /// Null until the download finishes with a resource found, so every member that moves the
        /// model checks it first.
        /// </summary>
        private GameObject mMeshObj;

        /// <summary>
        /// Both poses stay all zero when the appearance id is not positive; no model is built in
        /// that case.
        /// </summary>
        private AttachmentTransform mTPose = new AttachmentTransform();

        private AttachmentTransform mBPose = new AttachmentTransform();

        public override GameObject BodyMesh
        {
            get { return mMeshObj; }
        }

        /// <summary>
        /// The carrier's handler plays the weapon's effects in third person.
        /// </summary>
        public override AnimEventHandler AnimEventHandler
        {
            // Null while the weapon has no carrier.
            get { return Weapon.Instigator != null ? Weapon.Instigator.GetAnimEventHandler() : null; }
        }

        /// <summary>
        /// Shown: on the hand bone with the T-pose. Hidden: detached but kept.
        /// </summary>
        public override bool IsVisible
        {
            set
            {
                base.IsVisible = value;
                // Before the model exists only the base flag changes; OnAllDownloadFinish
                // reapplies it.
                if (mMeshObj == null)
                {
                    return;
                }
                if (value)
                {
                    // Needs a carrier with WeaponBones filled up to mBoneIndex.
                    SetPose(Weapon.Instigator.WeaponBones[mBoneIndex], mTPose);
                }
                else
                {
                    // Detaching instead of destroying keeps the instance for the next show.
                    mMeshObj.transform.parent = null;
                }
            }
        }

        protected override void LoadConfig(WeaponPropertyStatic propertyStatic, int pos)
        {
            mBoneIndex = pos;
            // The RH slot uses AppearanceId1; any other slot uses AppearanceId2.
            int appearanceId = (pos == (int)EquipState.RH) ? propertyStatic.AppearanceId1 : propertyStatic.AppearanceId2;
            mMeshResName = null;
            if (appearanceId > 0)
            {
                // Rows are found by appearance id and cells by column name, each cell parsed as a
                // float.
                CSVTable table = CSVTableBundle.Load("Weapon_App_3rd");
                mMeshResName = table[appearanceId]["Resource_0"];
                mTPose.scale = new Vector3(CastUtil.ParseFloat(table[appearanceId]["TScaleX"]),
                                           CastUtil.ParseFloat(table[appearanceId]["TScaleY"]),
                                           CastUtil.ParseFloat(table[appearanceId]["TScaleZ"]));
                mTPose.position = new Vector3(CastUtil.ParseFloat(table[appearanceId]["TPosX"]),
                                              CastUtil.ParseFloat(table[appearanceId]["TPosY"]),
                                              CastUtil.ParseFloat(table[appearanceId]["TPosZ"]));
                mTPose.rotation = new Vector3(CastUtil.ParseFloat(table[appearanceId]["TRotX"]),
                                              CastUtil.ParseFloat(table[appearanceId]["TRotY"]),
                                              CastUtil.ParseFloat(table[appearanceId]["TRotZ"]));
                // The back pose has no scale columns; it always uses scale one.
                mBPose.scale = Vector3.one;
                mBPose.position = new Vector3(CastUtil.ParseFloat(table[appearanceId]["BPosX"]),
                                              CastUtil.ParseFloat(table[appearanceId]["BPosY"]),
                                              CastUtil.ParseFloat(table[appearanceId]["BPosZ"]));
                mBPose.rotation = new Vector3(CastUtil.ParseFloat(table[appearanceId]["BRotX"]),
                                              CastUtil.ParseFloat(table[appearanceId]["BRotY"]),
                                              CastUtil.ParseFloat(table[appearanceId]["BRotZ"]));
            }
            // With a non-positive appearance id the resource name stays null; the callback still
            // runs and then builds nothing.
            ResKit.ObjCache.StartDownload(new string[] { mMeshResName }, OnAllDownloadFinish, null, ResKit.ObjCache.CacheType.CACHE_BUNDLE, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.ResGroupType_Param), true);
        }

        public void OnAllDownloadFinish()
        {
            // True when this component was destroyed while the download was pending.
            if (this == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(mMeshResName))
            {
                Object objRes = ResKit.ObjCache.GetObj(mMeshResName);
                if (objRes != null)
                {
                    // The clone is named after this component, e.g. component "Gun_RH" and clone
                    // "Rifle(Clone)" give "Gun_RH_Rifle(Clone)".
                    mMeshObj = (GameObject)Object.Instantiate(objRes);
                    mMeshObj.name = name + "_" + mMeshObj.name;
                    // Searches every transform under the model for the name
                    // CommonSdk.desk_golf_192.
                    MuzzleFlashBone = EngineUtil.FindTransformByName(mMeshObj.GetComponentsInChildren<Transform>(), CommonSdk.desk_golf_192);
                }
            }
            // Reassigning the stored flag runs the setter again, which now finds the model and
            // attaches it to the hand bone when shown.
            IsVisible = IsVisible;
            // The callback runs whether or not a model was built.
            if (mLoadFinishNotify != null)
            {
                mLoadFinishNotify();
            }
        }

        /// <summary>
        /// On the back: the back bone with the B-pose. Off the back: hidden.
        /// </summary>
        public void PutOnBack(bool isBack)
        {
            // Showing first puts the model on the hand bone; the back pose below then replaces
            // that.
            IsVisible = isBack;
            if (isBack && mMeshObj != null)
            {
                // EquipState.Back is index 2 of WeaponBones.
                SetPose(Weapon.Instigator.WeaponBones[(int)EquipState.Back], mBPose);
            }
        }

        private void SetPose(Transform parent, AttachmentTransform pose)
        {
            // The parent is set first so that the local values below are taken in the bone's
            // space.
            mMeshObj.transform.parent = parent;
            mMeshObj.transform.localScale = pose.scale;
            mMeshObj.transform.localPosition = pose.position;
            mMeshObj.transform.localRotation = Quaternion.Euler(pose.rotation);
        }

        public void OnDestroy()
        {
            if (mMeshObj != null)
            {
                // The model hangs under a carrier bone, not under this object, so it has to be
                // destroyed here explicitly.
                mMeshObj.transform.parent = null;
                Object.Destroy(mMeshObj);
                mMeshObj = null;
            }
        }

        /// <summary>
        /// rotation holds Euler angles in degrees.
        /// </summary>
        private struct AttachmentTransform
        {
            public Vector3 scale;
            public Vector3 position;
            public Vector3 rotation;
        }
    }
}
