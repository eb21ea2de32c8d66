/*
 * Builds and drives a first-person weapon view. LoadAppearance reads the weapon row and hand row
 * from CSV tables into per-slot paths, bone names, animation names and camera poses, then starts
 * one asynchronous download. Its callback, OnAllDownloadFinish, creates the animated
 * weapon-and-hand pawn, the extra meshes and the arm, rebinds the arm's skin to the hand rig and
 * aligns the weapon with the weapon camera root. Each frame, Update picks a camera pose and
 * refreshes reload speed, zoom rotations and field of view. LateUpdate then adds view swing and
 * walk bobbing and moves the weapon camera. The slot arrays share one index: slot 0 is the pawn
 * and FirstArmIndex is the arm.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Gameplay;
using NetGame.WeaponApp;
using WPNSTATE = GameBase.Weapon.EWeaponState;
using WPNTELESTATE = GameBase.WeaponBase.ETelescopeState;

namespace GameBase
{
    public partial class WeaponAttachment1st : WeaponAttachment
    {
        /// <summary>
        /// Slot index of the arm mesh in the per-slot arrays. Slots 1 up to it hold meshes hung on
        /// hand-rig bones named in mBoneNodes, and slot 0 is the weapon pawn itself. The value
        /// comes from ConstantTable.ayn.
        /// </summary>
        private static int FirstArmIndex = ConstantTable.ayn(90480);
        /// <summary>
        /// Length of every per-slot array: the arm slot plus a further count from
        /// ConstantTable.ayn. LoadAppearance writes mBoneNodes[0] through mBoneNodes[7], so this
        /// length must be at least 8.
        /// </summary>
        private static int MeshOBJCount = FirstArmIndex + ConstantTable.ayn(90484);
        /// <summary>
        /// The camera pose FirstPersonCameraControl last applied. It is compared before the Scope
        /// and Rush poses are recomputed, so those are built once on entry rather than every frame.
        /// </summary>
        private enum WeaponCamState
        {
            Origin,
            Normal,
            Scope,
            Rush
        }
        // weapons
        string[] mMaterialsPath = new string[MeshOBJCount];
        /// <summary>
        /// Bone names read from the hand table. OnAllDownloadFinish looks them up in the pawn
        /// hierarchy to parent slots 1 up to FirstArmIndex - 1.
        /// </summary>
        string[] mBoneNodes = new string[MeshOBJCount];
        /// <summary>
        /// Live objects per slot. Slot 0 holds the pawn's GameObject; other entries stay null when
        /// their path is null or their asset is not in the cache.
        /// </summary>
        GameObject[] mMeshObjs = new GameObject[MeshOBJCount];
        /// <summary>
        /// Local euler angles applied to the same slot's mSpecialShow transform while the telescope
        /// is zoomed.
        /// </summary>
        Vector3[] mSpecialShowRotation = new Vector3[MeshOBJCount];

        /// <summary>
        /// Child transform names that Update rotates when the telescope state changes; null or
        /// empty entries are skipped.
        /// </summary>
        string[] mSpecialShow = new string[MeshOBJCount];
        /// <summary>
        /// Up to four replacement texture paths per slot. Each file name carries the target
        /// material index, which OnAllDownloadFinish parses.
        /// </summary>
        string[,] mReplaceTex = new string[MeshOBJCount, 4];

        /// <summary>
        /// Time when the bob weight last fell below the threshold. Values under 0.01 mean no start
        /// time is recorded, and moving resets it to 0.
        /// </summary>
        float mOriginalBobTime = ConstantTable.nif(90456);
        /// <summary>
        /// Last telescope state, cast to int, for which the special-show rotations were applied.
        /// Update applies them again only when the state differs.
        /// </summary>
        int mSpecialShowCurState = ConstantTable.ayn(90460);

        /// <summary>
        /// Swing tuning for LateUpdate. swingAmt clamps each swing target, and swingSpeed scales
        /// angle change per second. dampSpeed is the SmoothDamp time for the followed camera
        /// angles, and dampSpeedReturn is the one for the slot offset.
        /// </summary>
        public float swingAmt = ConstantTable.nif(90464);
        public float swingSpeed = ConstantTable.nif(90468);
        public float dampSpeed = ConstantTable.nif(90472);
        public float dampSpeedReturn = ConstantTable.nif(90476);

        Camera mWeapon1stCamera;
        /// <summary>
        /// Base weapon-camera field of view from fCameraOrginalFOV, or 60 when unparsable.
        /// IsFirstPersonCameraZoomed treats any other current value as zoomed.
        /// </summary>
        float mWeapon1stCameraFOV;
        string mHandPath;
        string mDecalsPath;
        Renderer mWpnSkinnedMeshRenderer;
        /// <summary>
        /// Load duration the reload clip speed was last fitted to. Update refits the clip only when
        /// GetLoadDuration returns a different value.
        /// </summary>
        float mCurReloadAnimLength;
        float mWpnCameraBobTimer;
        float mWpnCameraBobHitTimer;
        /// <summary>
        /// Local position of mWpnCameraLocalOffset before bobbing. ApplyClientWeaponCameraBobbing
        /// resets the offset to it each frame, so bob offsets never accumulate.
        /// </summary>
        Vector3 mWpnCameraLocalPos;
        Vector3 mWpnCameraBobOffset;
        /// <summary>
        /// Direct child of the weapon root named Weapon_Pos1 or Weapon_pos1; the camera offset is
        /// placed at it.
        /// </summary>
        Transform mWpnCameraAttachBone;
        /// <summary>
        /// Direct child named Weapon_Look1 or Weapon_look1; the camera offset is aimed at it.
        /// </summary>
        Transform mWpnCameraLookAtBone;
        ItemWeapon mItemWeapon;
        bool mIsFirstViewHasSelectAnim;
        bool mHaveRushPos;
        bool mIsFirstViewHasFireAnim;
        bool mSetCamLocalOff;
        /// <summary>
        /// World pose of the camera offset, captured after loading and refreshed by the Normal
        /// branch of FirstPersonCameraControl. PlaySelect moves the camera back to it.
        /// </summary>
        Vector3 mWpnCameraPos;
        Quaternion mWpnCameraRot;
        Vector3 mWpnSelect1Pos;
        Vector3 mWpnSelect1Euler;
        Vector3 mWpnRushPos;
        Vector3 mWpnRushEuler;
        Vector3 mWpnScopePos;
        Vector3 mWpnScopeEuler;
        WeaponCamState mWpnCameraState;
        /// <summary>
        /// Empty object under the weapon root. Its world pose is copied to the weapon camera in
        /// each LateUpdate.
        /// </summary>
        GameObject mWpnCameraLocalOffset;
        WeaponCameraRevert mWepCameraRevert;
        float mWpnIdleAnimTime;
        long mWpnFireId;
        /// <summary>
        /// Null until the first LateUpdate, which stores the camera root forward. Swing is computed
        /// only on later calls whose forward differs from the stored one.
        /// </summary>
        Vector3? mAttachForward;
        /// <summary>
        /// mAttachEuler holds the current camera-root pitch and yaw, and mAttachEulerLastest
        /// follows it with damping. The angle difference between the two drives the swing.
        /// </summary>
        Vector3 mAttachEuler;
        Vector3 mAttachEulerLastest;
        /// <summary>
        /// Swing offsets: mAttachX and mAttachY are the clamped targets, and the Last fields damp
        /// toward them and displace the shell slot.
        /// </summary>
        float mAttachX;
        float mAttachY;
        float mAttachXLast;
        float mAttachYLast;
        /// <summary>
        /// Rest local position of the shell-link slot, captured after loading.
        /// </summary>
        Vector3 mWpnCameraBoltBackLocalPos;
        Transform mSlotTrans;
        AnimationTimeScale mAnimationTimeScale;

        public override GameObject[] MeshObjs
        {
            get
            {
                return mMeshObjs;
            }
        }

        public override bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }
        }

        public override Animation AnimComponent
        {
            get
            {
                return base.AnimComponent;
            }
        }

        /// <summary>
        /// Fills per-slot paths, bone names, animation names and camera poses from the weapon row
        /// keyed by AppearanceId and, when present, from its hand row. It then starts one batched
        /// download; objects are built only in OnAllDownloadFinish.
        /// </summary>
        protected override void LoadAppearance(ItemWeapon inWeapon)
        {
            mItemWeapon = inWeapon;

            // Paths are cleared first, so an arm or mesh path left from an earlier load is not
            // instantiated again.
            for (int i = 0; i < mMaterialsPath.Length; i++)
            {
                mMaterialsPath[i] = null;
            }

            List<string> asyncLoadRes = new List<string>();
            CSVTable wpnTable = CSVTableBundle.Load(CSVLitFilePaths.WeaponClient);
            // The weapon row's piFirstHandAppID selects the hand row. A value of 0 or an
            // unparsable cell skips all hand columns, so the hand path, bone names and animation
            // names keep whatever values they had before.
            int firstHandId = CastUtil.ParseInt(wpnTable[mItemWeapon.AppearanceId]["piFirstHandAppID"], 0);
            if (firstHandId > 0)
            {
                CSVTable firstHandTable = CSVTableBundle.Load(CSVLitFilePaths.FirstHandClient);

                mHandPath = firstHandTable[firstHandId]["Handname"];
                asyncLoadRes.Add(mHandPath);
                // Bone names for slots 0 through 7. OnAllDownloadFinish uses only entries 1 up to
                // FirstArmIndex - 1.
                mBoneNodes[0] = firstHandTable[firstHandId]["Nodename"];
                mBoneNodes[1] = firstHandTable[firstHandId]["Nodename1"];
                mBoneNodes[2] = firstHandTable[firstHandId]["Nodename2"];
                mBoneNodes[3] = firstHandTable[firstHandId]["Nodename3"];
                mBoneNodes[4] = firstHandTable[firstHandId]["Nodename4"];
                mBoneNodes[5] = firstHandTable[firstHandId]["Nodename5"];
                mBoneNodes[6] = firstHandTable[firstHandId]["Nodename6"];
                mBoneNodes[7] = firstHandTable[firstHandId]["Nodename7"];
                IdleAnim = firstHandTable[firstHandId]["IdleAnim"];
                PreReloadAnim = firstHandTable[firstHandId]["PreReloadAnim"];
                ReloadAnim = firstHandTable[firstHandId]["ReloadAnim"];
                PostReloadAnim = firstHandTable[firstHandId]["PostReloadAnim"];
                PrepareAnim = firstHandTable[firstHandId]["PrepareAnim"];
                FireAnim = firstHandTable[firstHandId]["FireAnim"];
                Fire2Anim = firstHandTable[firstHandId]["Fire2Anim"];
                Fire3Anim = firstHandTable[firstHandId]["Fire3Anim"];
                LoopFireAnim = firstHandTable[firstHandId]["LoopFireAnim"];
                BringUpAnim = firstHandTable[firstHandId]["BringUpAnim"];
                PutDownAnim = firstHandTable[firstHandId]["PutDownAnim"];
                PullBoltAnim = firstHandTable[firstHandId]["PullBoltAnim"];
                // Target idle loop duration in seconds. SetVisible divides the idle clip length by
                // it, so the default of 1 plays a 1 s clip at its own speed.
                mWpnIdleAnimTime = CastUtil.ParseFloat(firstHandTable[firstHandId]["Timenum"], 1f);
            }

            int wpnAppearanceId = mItemWeapon.AppearanceId;
            // An appearance id of 0 or below leaves slot 0 without a path and keeps the previous
            // poses and flags.
            if (wpnAppearanceId > 0)
            {
                mMaterialsPath[0] = wpnTable[wpnAppearanceId]["sResName"];
                asyncLoadRes.Add(mMaterialsPath[0]);

                // Each flag is true only when the cell parses to exactly 1; blank and other values
                // give false. These flags gate the Normal and Rush branches of
                // FirstPersonCameraControl.
                mIsFirstViewHasSelectAnim = (CastUtil.ParseInt(wpnTable[wpnAppearanceId]["iHaveLeftEquip"], 0) == 1);
                mIsFirstViewHasFireAnim = (CastUtil.ParseInt(wpnTable[wpnAppearanceId]["iRightOpen"], 0) == 1);

                // Select pose. The position row is a local position for the attach bone, and the
                // euler row is used as a local position for the look-at bone;
                // FirstPersonSetCameraForward consumes both.
                mWpnSelect1Pos = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectX"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectY"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectZ"], 0f));

                mWpnSelect1Euler = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectRotateX"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectRotateY"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fSelectRotateZ"], 0f));

                // The Scope values are applied when the camera state becomes Rush, and the Rush
                // values when it becomes Scope; see FirstPersonCameraControl.
                mWpnScopePos = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeX"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeY"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeZ"], 0f));
                mWpnScopeEuler = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeRotateX"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeRotateY"], 0f),
                               CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fScopeRotateZ"], 0f));

                // Once a load sets mHaveRushPos it stays true, and later loads keep the first rush
                // pose they found.
                if (!mHaveRushPos)
                {
                    mHaveRushPos = (CastUtil.ParseInt(wpnTable[wpnAppearanceId]["iHaveRush"], 0) == 1);
                    if (mHaveRushPos)
                    {
                        mWpnRushPos = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushX"], 0f),
                                   CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushY"], 0f),
                                   CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushZ"], 0f));
                        mWpnRushEuler = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushRotateX"], 0f),
                                   CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushRotateY"], 0f),
                                   CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["fRushRotateZ"], 0f));
                    }
                }

                // Slot 1's special-show transform name. Its zoom rotation is read only when the
                // name is not empty.
                mSpecialShow[1] = wpnTable[wpnAppearanceId]["sHand"];
                if (mSpecialShow[1] != string.Empty)
                {
                    mSpecialShowRotation[1] = new Vector3(CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["posX"], 0f),
                                                  CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["posY"], 0f),
                                                  CastUtil.ParseFloat(wpnTable[wpnAppearanceId]["posZ"], 0f));
                }

                // Only row 0 of mReplaceTex is filled here. Each non-empty path joins the same
                // download batch, so it is already cached when the callback applies it.
                mReplaceTex[0, 0] = wpnTable[wpnAppearanceId]["sReplaceTex"];
                mReplaceTex[0, 1] = wpnTable[wpnAppearanceId]["sReplaceTex2"];
                mReplaceTex[0, 2] = wpnTable[wpnAppearanceId]["sReplaceTex3"];
                mReplaceTex[0, 3] = wpnTable[wpnAppearanceId]["sReplaceTex4"];
                for (int i = 0; i < 4; i++)
                {
                    if (mReplaceTex[0, i] != string.Empty)
                    {
                        asyncLoadRes.Add(mReplaceTex[0, i]);
                    }
                }
            }
            mWeapon1stCameraFOV = CastUtil.ParseFloat(wpnTable[mItemWeapon.AppearanceId]["fCameraOrginalFOV"], 60);

            // When the instigator's arm appearance id is positive, the Handname from that hand row
            // is loaded into the arm slot.
            if (mWeapons.Instigator.UseProperty.AppFirstArmId > 0)
            {
                CSVTable firstHandTable = CSVTableBundle.Load(CSVLitFilePaths.FirstHandClient);
                mMaterialsPath[FirstArmIndex] = firstHandTable[mWeapons.Instigator.UseProperty.AppFirstArmId]["Handname"];
                asyncLoadRes.Add(mMaterialsPath[FirstArmIndex]);
            }

            int appId = 0;
            if (appId > 0)
            {
                mDecalsPath = wpnTable[appId]["sResName"];
                asyncLoadRes.Add(mDecalsPath);
            }

            // One download covers all collected paths. OnAllDownloadFinish runs once they finish
            // and reads each asset back from the cache by path.
            ResKit.ObjCache.StartDownload(asyncLoadRes.ToArray(), OnAllDownloadFinish, null, ResKit.ObjCache.CacheType.Normal, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Weapon), true);
        }

        /// <summary>
        /// Builds the view once the batch is cached. Order matters: the pawn is created before its
        /// bones are looked up, and slots are parented before the camera offset is measured. The
        /// weapon is shifted last, so the offset object lands on the camera root.
        /// </summary>
        public void OnAllDownloadFinish()
        {
            // Unity's overloaded equality reports a destroyed component as null, so a callback
            // that arrives after destruction does nothing.
            if (this == null)
            {
                return;
            }

            UnityEngine.Object peMesh = ResKit.ObjCache.GetObj(mMaterialsPath[0]);
            UnityEngine.Object hand = ResKit.ObjCache.GetObj(mHandPath);

            // Both the weapon mesh and the hand are required. If either is missing, nothing is
            // built and the camera offset stays null, so FirstPersonCameraControl and LateUpdate
            // return early.
            if (peMesh == null || hand == null)
            {
                peMesh = null;
                hand = null;
                return;
            }

            var mesh = peMesh as GameObject;
            // The returned pawn is indexed by clip name and given clip speeds later, so it is the
            // Animation that drives this view.
            mAttachmentPawn = EngineUtil.CreateAnimAndMesh(null, hand, mesh, mWeapons);

            mAnimationTimeScale = mAttachmentPawn.gameObject.AddComponent<AnimationTimeScale>();
            mAnimationTimeScale.TimeScale = 1.0f;

            mMeshObjs[0] = mAttachmentPawn.gameObject;
            base.name += "_" + mMeshObjs[0].name;
            Transform[] WeaponChildTransform = mMeshObjs[0].GetComponentsInChildren<Transform>();
            // Parent for each slot. Slot 0 goes under the main camera, slots 1 up to FirstArmIndex
            // - 1 under pawn bones named in mBoneNodes, and the arm slot under the pawn root.
            // Entries past the arm slot stay null, so those meshes end up at scene root.
            Transform[] weaponMeshAttachBone = new Transform[MeshOBJCount];

            weaponMeshAttachBone[0] = UnityEngine.Camera.main.transform;
            for (int i = 1; i < FirstArmIndex; i++)
            {
                weaponMeshAttachBone[i] = EngineUtil.FindTransformByName(WeaponChildTransform, mBoneNodes[i]);
            }
            weaponMeshAttachBone[FirstArmIndex] = mMeshObjs[0].transform;

            mEffectNode = weaponMeshAttachBone[0];

            // Only slots with a resource path are instantiated. Slot 0 is skipped, so after this
            // loop it still holds the pawn.
            for (int i = 1; i < MeshOBJCount; i++)
            {
                if (mMaterialsPath[i] != null)
                {
                    UnityEngine.Object meshSRC = ResKit.ObjCache.GetObj(mMaterialsPath[i]);
                    if (meshSRC != null)
                    {
                        mMeshObjs[i] = GameObject.Instantiate(meshSRC) as GameObject;
                    }
                }
            }

            // The pawn is reset before parenting. Afterwards it is given the loaded prefab's
            // position, rotation and scale as world values.
            mMeshObjs[0].transform.position = Vector3.zero;
            mMeshObjs[0].transform.rotation = Quaternion.identity;
            mMeshObjs[0].transform.localScale = Vector3.one;

            for (int i = 0; i < MeshOBJCount; i++)
            {
                if (mMeshObjs[i] != null)
                {
                    // Each built slot object is moved to the CFX_Debris physics layer before being
                    // parented.
                    EngineUtil.ChangeLayer(mMeshObjs[i], PhysicsLayer.CFX_Debris);

                    mMeshObjs[i].transform.parent = weaponMeshAttachBone[i];
                }
            }

            //rifle
            mMeshObjs[0].transform.position = mesh.transform.position;
            mMeshObjs[0].transform.rotation = mesh.transform.rotation;
            mMeshObjs[0].transform.localScale = mesh.transform.localScale;

            mWeapon1stCamera = Cameras.CachedWeaponCamera;
            Transform cameraRoot = Cameras.CachedWeaponCameraRootTransform;

            // New empty object that stands for the camera pose on the weapon. Parenting it to the
            // weapon root makes it follow the weapon's transform.
            mWpnCameraLocalOffset = new GameObject("mWpnCameraLocalOffset");
            mWepCameraRevert = Cameras.CachedWeaponCamera.GetComponent<WeaponCameraRevert>();

            mWpnCameraLocalOffset.transform.parent = mMeshObjs[0].transform;

            GameObject weaponObj = mMeshObjs[0];
            // Only direct children of the weapon root are searched, and both spellings of each
            // bone name are accepted. A later matching child replaces an earlier one.
            for (int i = 0; i < weaponObj.transform.childCount; i++)
            {
                Transform weaponChild = weaponObj.transform.GetChild(i);
                if (weaponChild.name == "Weapon_Pos1" || weaponChild.name == "Weapon_pos1")
                {
                    mWpnCameraAttachBone = weaponChild;
                }
                else if (weaponChild.name == "Weapon_Look1" || weaponChild.name == "Weapon_look1")
                {
                    mWpnCameraLookAtBone = weaponChild;
                }
                else if (weaponChild.name == "1st_thomson_ShellLink")
                {
                    mSlotTrans = weaponChild;
                }
            }

            // Without both bones, the offset object keeps the pose it was created with.
            // FirstPersonCameraControl then returns early whenever the attach bone is null.
            if (mWpnCameraAttachBone != null)
            {
                if (mWpnCameraLookAtBone != null)
                {
                    mWpnCameraLocalOffset.transform.position = mWpnCameraAttachBone.position;
                    mWpnCameraLocalOffset.transform.LookAt(mWpnCameraLookAtBone);
                }
            }

            // These captures are taken before the weapon is shifted below. PlaySelect returns the
            // camera to mWpnCameraPos and mWpnCameraRot, and bobbing starts from
            // mWpnCameraLocalPos.
            mWpnCameraPos = mWpnCameraLocalOffset.transform.position;
            mWpnCameraRot = mWpnCameraLocalOffset.transform.rotation;
            mWpnCameraLocalPos = mWpnCameraLocalOffset.transform.localPosition;

            //middle
            mMeshObjs[1].transform.position = cameraRoot.position;
            mMeshObjs[1].transform.parent = cameraRoot;
            mMeshObjs[1].transform.LookAt(mMeshObjs[1].transform.position + cameraRoot.forward);

            // Moving the weapon root by the gap between the camera root and the offset object
            // carries the offset child by the same vector, so it then sits at the camera root.
            // Example: root at (0, 1.6, 0) and offset at (0.1, 1.5, 0.3) give a shift of (-0.1,
            // 0.1, -0.3).
            Vector3 offsetPos = cameraRoot.position - mWpnCameraLocalOffset.transform.position;
            mMeshObjs[0].transform.position += offsetPos;

            // Only a model with the shell link child found above has a slot. LateUpdate offsets
            // it from this rest position.
            if (mSlotTrans != null)
                mWpnCameraBoltBackLocalPos = mSlotTrans.localPosition;

            // The arm's skinned mesh is rebound to same-named transforms in the weapon-and-hand
            // hierarchy, so it deforms with the hand animation. A missing bone is logged and added
            // as null, which keeps the list aligned with the mesh's bone weights. The arm object
            // is expected to have a SkinnedMeshRenderer in its children.
            if (mMeshObjs[FirstArmIndex] != null)
            {
                List<Transform> bones = new List<Transform>();

                SkinnedMeshRenderer pawnSmr = mMeshObjs[FirstArmIndex].GetComponentInChildren<SkinnedMeshRenderer>();
                Transform bone;
                Transform[] TempTransform = pawnSmr.bones;
                foreach (Transform sb in TempTransform)
                {
                    bone = EngineUtil.FindTransformByName(WeaponChildTransform, sb.name);
                    if (bone == null)
                    {
                        Debug.LogError("ERO_Arm bone is null----->");
                    }
                    bones.Add(bone);
                }
                pawnSmr.bones = bones.ToArray();

                pawnSmr.rootBone = EngineUtil.FindTransformByName(WeaponChildTransform, pawnSmr.rootBone.name);

                // RecalculateBounds acts on the shared mesh asset, so the change applies to every
                // renderer that uses it.
                if (pawnSmr.sharedMesh != null)
                {
                    pawnSmr.sharedMesh.RecalculateBounds();
                }
            }

            if (mDecalsPath != null)
            {
                //rifle
                if (ResKit.ObjCache.GetObj(mDecalsPath) != null)
                {
                    UnityEngine.Object texture = ResKit.ObjCache.GetObj(mDecalsPath);
                    for (int i = 0; i < mMeshObjs[0].transform.childCount; i++)
                    {
                        mWpnSkinnedMeshRenderer = mMeshObjs[0].transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                        if (mWpnSkinnedMeshRenderer != null)
                        {
                            break;
                        }
                    }
                    Shader shader = UnityEngine.Shader.Find("TFW2/VisibilityNew");
                    Material tMat = texture as Material;
                    if (tMat != null)
                    {
                        if (shader != null)
                        {
                            if (mWpnSkinnedMeshRenderer != null)
                            {
                                for (int i = 0; i < FirstArmIndex; i++)
                                {
                                    if (mMeshObjs[i] != null)
                                    {
                                        Material mat = null;
                                        if (i == 0)
                                        {
                                            mat = mWpnSkinnedMeshRenderer.material;
                                        }
                                        else
                                        {
                                            mat = mMeshObjs[i].GetComponent<Renderer>().material;
                                        }
                                        mat.shader = shader;
                                        mat.SetTexture("_MainTex", tMat.mainTexture);
                                        mat.SetVector("_MainTexST", new Vector4(tMat.mainTextureScale.x, tMat.mainTextureScale.y, tMat.mainTextureOffset.x, tMat.mainTextureOffset.y));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //add audio source
            mMeshObjs[0].AddComponent<AudioSource>();
            AudioVolumeController volSettings = mMeshObjs[0].AddComponent<AudioVolumeController>();
            volSettings.enabled = true;
            // An existing AnimEventHandler on the pawn is reused, or one is added otherwise. It is
            // then set up as the first-person weapon-view handler for this item type, and
            // GetAnimEventHandler returns it.
            this.AnimEventHandler = mMeshObjs[0].GetComponent<AnimEventHandler>();
            if (this.AnimEventHandler == null)
            {
                this.AnimEventHandler = mMeshObjs[0].AddComponent<AnimEventHandler>();
            }
            if (this.AnimEventHandler != null)
            {
                this.AnimEventHandler.OwnerType = AnimEventHandler.HandlerOwnerType.WeaponView;
                this.AnimEventHandler.FirstView = true;
                this.AnimEventHandler.SetWeaponInfo(mItemWeapon.ItemTypeId, 0);
            }

            mWpnFireId = -1;
            // Visibility is re-applied now that the base field of view is known.
            // SetVisible(Animation) then sets clip wrap modes and speeds on the pawn.
            ApplyVisible(IsVisible);
            SetVisible(mAttachmentPawn);

            // Texture replacement. A slot with no non-empty path is skipped. Slot 0 targets the
            // first child of the weapon root that has a SkinnedMeshRenderer, and other slots
            // target their own Renderer.
            for (int i = 0; i < mMeshObjs.Length; i++)
            {
                if (mMeshObjs[i] == null)
                {
                    continue;
                }
                bool isFind = false;
                for (int j = 0; j < 4; j++)
                {
                    if (mReplaceTex[i, j] != string.Empty)
                    {
                        isFind = true;
                        break;
                    }
                }
                if (isFind == false)
                {
                    continue;
                }
                Material[] tarMatArray = null;
                if (i == 0)
                {
                    for (int j = 0; j < mMeshObjs[0].transform.childCount; j++)
                    {
                        SkinnedMeshRenderer handWpnRenderer = mMeshObjs[0].transform.GetChild(j).GetComponent<SkinnedMeshRenderer>();
                        if (handWpnRenderer != null)
                        {
                            tarMatArray = handWpnRenderer.materials;
                            break;
                        }
                    }
                }
                else if (mMeshObjs[i].GetComponent<Renderer>() != null)
                {
                    tarMatArray = mMeshObjs[i].GetComponent<Renderer>().materials;
                }
                if (tarMatArray == null || tarMatArray.Length == 0)
                {
                    continue;
                }
                for (int j = 0; j < 4; j++)
                {
                    string texPath = mReplaceTex[i, j];
                    if (texPath == null)
                    {
                        continue;
                    }
                    if (texPath == string.Empty)
                    {
                        continue;
                    }

                    // The file name without extension is split on '-', and the first part that
                    // parses as an integer within the material count picks the material. Example:
                    // "gun_skin-2.png" gives the parts "gun_skin" and "2", so material 2 gets the
                    // texture. A name with no valid number changes nothing.
                    string fileName = Path.GetFileNameWithoutExtension(texPath);
                    string[] name = fileName.Split("-".ToCharArray());
                    foreach (string s in name)
                    {
                        int index;
                        if (int.TryParse(s, out index) == false)
                        {
                            continue;
                        }
                        if (index < 0 || index >= tarMatArray.Length)
                        {
                            continue;
                        }
                        UnityEngine.Object newTexture = ResKit.ObjCache.GetObj(texPath);
                        tarMatArray[index].mainTexture = newTexture as Texture2D;
                        break;
                    }
                }
            }

            peMesh = null;
            hand = null;
            mesh = null;
            EffectDatabase.GetWeaponEffect(mItemWeapon.ItemTypeId, EffectType.FirstLoop, TextureType.Normal);
            // Starts the delayed effect check below. It runs on this component, so it stops if
            // this object is destroyed or deactivated first.
            StartCoroutine(PlayHaidOSound());
        }

        /// <summary>
        /// Waits 2.5 seconds, then plays the Action6 effect if the instigator is a Pawn still
        /// holding this weapon and the weapon reports IsMaxWeapon. The holder is checked after the
        /// wait, so a weapon switched away in the meantime plays nothing.
        /// </summary>
        System.Collections.IEnumerator PlayHaidOSound()
        {
            yield return new WaitForSeconds(2.5f);
            if ((mWeapons.Instigator is Pawn) && mWeapons.Instigator.Weapon == mWeapons && (mWeapons is Weapon))
            {
                Weapon weaponRef = mWeapons as Weapon;
                if (weaponRef.IsMaxWeapon())
                {
                    AnimEventHandler animHandler = GetAnimEventHandler();
                    if (animHandler != null)
                    {
                        animHandler.PlayWeaponEffect_Program(EffectType.Action6, true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies visibility through the base class and the invisible group. Becoming visible also
        /// restores the base FOV and enables the weapon camera; hiding leaves the camera as it is.
        /// </summary>
        void ApplyVisible(bool inVisible)
        {
            base.SetVisible(inVisible);

            UpdateInvisibleGroup();

            if (inVisible)
            {
                if (mWeapon1stCamera != null)
                {
                    mWeapon1stCamera.fieldOfView = mWeapon1stCameraFOV;
                    mWeapon1stCamera.enabled = true;
                }
            }
        }

        /// <summary>
        /// Overrides the bool overload. The private SetVisible(Animation) below is a separate
        /// method that sets up clips.
        /// </summary>
        public override void SetVisible(bool inVisible)
        {
            ApplyVisible(inVisible);
        }

        /// <summary>
        /// Unlike ApplyVisible, this also disables the weapon camera when hidden.
        /// </summary>
        public override void SetCameraVisible(bool inVisible)
        {
            base.SetCameraVisible(inVisible);
            if (mWeapon1stCamera != null)
            {
                mWeapon1stCamera.enabled = inVisible;
            }
        }

        /// <summary>
        /// Each slot is unparented and destroyed immediately. Slots parented under the pawn are
        /// destroyed together with slot 0, and Unity's equality then reports them as null, so they
        /// are skipped.
        /// </summary>
        public void OnDestroy()
        {
            for (int i = 0; i < MeshOBJCount; i++)
            {
                if (mMeshObjs[i] != null)
                {
                    mMeshObjs[i].transform.parent = null;
                    GameObject.DestroyImmediate(mMeshObjs[i]);
                    mMeshObjs[i] = null;
                }
            }
        }

        /// <summary>
        /// Sets clip wrap modes and speeds on the pawn's Animation. Speed is clip length divided by
        /// the wanted duration, so a 1.2 s bring-up clip with BringupTime 0.6 plays at speed 2. The
        /// idle clip must exist, because it is used without a null check.
        /// </summary>
        void SetVisible(Animation animation)
        {
            if (animation != null)
            {
                if (!string.IsNullOrEmpty(FireAnim))
                {
                    if (animation[FireAnim] != null)
                    {
                        animation[FireAnim].wrapMode = WrapMode.Once;
                    }
                }
                if (!string.IsNullOrEmpty(Fire2Anim))
                {
                    if (animation[Fire2Anim] != null)
                    {
                        animation[Fire2Anim].wrapMode = WrapMode.Once;
                    }
                }
                if (!string.IsNullOrEmpty(Fire3Anim))
                {
                    if (animation[Fire3Anim] != null)
                    {
                        animation[Fire3Anim].wrapMode = WrapMode.Once;
                    }
                }
                if (!string.IsNullOrEmpty(LoopFireAnim))
                {
                    if (animation[LoopFireAnim] != null)
                    {
                        animation[LoopFireAnim].wrapMode = WrapMode.Loop;
                    }
                }

                if (BringUpAnim != string.Empty)
                {
                    if (mItemWeapon.BringupTime > 0 && animation[BringUpAnim] != null)
                    {
                        animation.SetSpeed(BringUpAnim, animation[BringUpAnim].length / mItemWeapon.BringupTime);
                    }
                }
                // The duration is stored even when no reload speed was set, so Update refits the
                // clip only after the duration changes.
                float reloadTime = mWeapons.GetLoadDuration();
                if (ReloadAnim != string.Empty)
                {
                    if (reloadTime > 0 && animation[ReloadAnim] != null)
                    {
                        animation[ReloadAnim].wrapMode = WrapMode.Once;
                        animation.SetSpeed(ReloadAnim, animation[ReloadAnim].length / reloadTime);
                    }
                }
                mCurReloadAnimLength = reloadTime;
                // Fire clips are fitted to one shot interval. A 0.3 s clip with ShootInterval 0.1
                // plays at speed 3 and finishes before the next shot.
                if (IsFireAnimSpeedMatchShootSpeed)
                {
                    if (!string.IsNullOrEmpty(FireAnim))
                    {
                        if (animation[FireAnim] != null)
                        {
                            animation.SetSpeed(FireAnim, animation[FireAnim].length / mWeapons.MainFireMode.ShootInterval);
                        }
                    }
                    if (!string.IsNullOrEmpty(LoopFireAnim))
                    {
                        if (animation[LoopFireAnim] != null)
                        {
                            animation.SetSpeed(LoopFireAnim, animation[LoopFireAnim].length / mWeapons.MainFireMode.ShootInterval);
                        }
                    }
                }

                animation.SetSpeed(IdleAnim, animation[IdleAnim].length / mWpnIdleAnimTime);
                animation[IdleAnim].wrapMode = WrapMode.Loop;

                // PrepareAnim is fitted to EffectDelayTime only when that delay is positive.
                float prepareTime = mItemWeapon.EffectDelayTime;
                if (prepareTime > 0)
                {
                    if (PrepareAnim != string.Empty)
                    {
                        if (animation[PrepareAnim] != null)
                        {
                            animation.SetSpeed(PrepareAnim, animation[PrepareAnim].length / prepareTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True once the weapon's rush factor reaches Weapon.SPRINT_POS_FACTOR, and false before
        /// the pawn exists.
        /// </summary>
        bool IsRushing()
        {
            if (mAttachmentPawn == null)
            {
                return false;
            }
            return mWeapons.GetRushFactor() >= Weapon.SPRINT_POS_FACTOR;
        }

        /// <summary>
        /// Zoom is inferred from an exact float comparison between the current weapon-camera FOV
        /// and the base FOV.
        /// </summary>
        bool IsFirstPersonCameraZoomed()
        {
            if (mWeapon1stCamera == null)
            {
                return false;
            }
            return mWeapon1stCamera.fieldOfView != mWeapon1stCameraFOV;
        }

        /// <summary>
        /// Computes a camera pose from two bone positions and leaves the bones unchanged. Both
        /// bones are moved to the given local positions, and the offset object is placed at the
        /// attach bone and aimed at the look-at bone using the camera root's up. Its local position
        /// is saved as the new bobbing base, and the bones are then restored. The second argument
        /// is a look-at position, not an angle.
        /// </summary>
        void FirstPersonSetCameraForward(Vector3 inOffsetPos, Vector3 inOffsetRot)
        {
            if (mWpnCameraAttachBone == null)
            {
                return;
            }

            Vector3 rootPos = mWpnCameraAttachBone.localPosition;
            Vector3 lookPos = mWpnCameraLookAtBone.localPosition;

            mWpnCameraAttachBone.localPosition = inOffsetPos;
            mWpnCameraLookAtBone.localPosition = inOffsetRot;

            mWpnCameraLocalOffset.transform.position = mWpnCameraAttachBone.position;
            mWpnCameraLocalOffset.transform.LookAt(mWpnCameraLookAtBone, Cameras.CachedWeaponCameraRootTransform.up);
            mSetCamLocalOff = true;

            mWpnCameraLocalPos = mWpnCameraLocalOffset.transform.localPosition;
            mWpnCameraAttachBone.localPosition = rootPos;
            mWpnCameraLookAtBone.localPosition = lookPos;
        }

        /// <summary>
        /// Chooses the camera pose each Update. In weapon-camera edit mode, the pose follows the
        /// bones' current positions and the state resets to Origin. Otherwise, an unzoomed weapon
        /// with the select flag gets the select pose every frame. A zoomed weapon with a rush pose
        /// gets the Rush values once, marked Scope. A weapon with the fire flag gets the Scope
        /// values once while rushing, marked Rush.
        /// </summary>
        void FirstPersonCameraControl()
        {
            if (mWpnCameraLocalOffset == null)
            {
                return;
            }
            if (mWpnCameraAttachBone == null)
            {
                return;
            }

            if (mWepCameraRevert != null && mWepCameraRevert.isEditWeaponCamera)
            {
                mWpnCameraLocalOffset.transform.position = mWpnCameraAttachBone.position;
                mWpnCameraLocalOffset.transform.LookAt(mWpnCameraLookAtBone);
                mWpnCameraLocalPos = mWpnCameraLocalOffset.transform.localPosition;

                mWpnCameraState = WeaponCamState.Origin;
            }
            else
            {
                bool isZoom = IsFirstPersonCameraZoomed();
                // This branch recomputes every frame and also refreshes the pose that PlaySelect
                // restores.
                if (!isZoom && mIsFirstViewHasSelectAnim)
                {
                    FirstPersonSetCameraForward(mWpnSelect1Pos, mWpnSelect1Euler);
                    mWpnCameraState = WeaponCamState.Normal;

                    mWpnCameraPos = mWpnCameraLocalOffset.transform.position;
                    mWpnCameraRot = mWpnCameraLocalOffset.transform.rotation;
                }
                else if (isZoom && mHaveRushPos)
                {
                    // The state check applies the pose once on entry; after another branch changes
                    // the state, re-entry applies it again.
                    if (mWpnCameraState != WeaponCamState.Scope)
                    {
                        FirstPersonSetCameraForward(mWpnRushPos, mWpnRushEuler);
                        mWpnCameraState = WeaponCamState.Scope;
                    }
                }
                else if (mIsFirstViewHasFireAnim)
                {
                    if (IsRushing() && mWpnCameraState != WeaponCamState.Rush)
                    {
                        FirstPersonSetCameraForward(mWpnScopePos, mWpnScopeEuler);
                        mWpnCameraState = WeaponCamState.Rush;
                    }
                }
            }
        }

        public override void PlayIdle()
        {
            base.PlayIdle();
        }

        /// <summary>
        /// Per-frame view logic. When mWeapons is a Weapon, it runs only while that weapon is Idle
        /// or Firing; a non-Weapon mWeapons is never filtered out.
        /// </summary>
        public void Update()
        {
            Weapon w = mWeapons as Weapon;

            if (w != null)
            {
                if (w.WeaponState != WPNSTATE.Idle && w.WeaponState != WPNSTATE.Firing)
                {
                    return;
                }
            }

            FirstPersonCameraControl();

            // reloading time
            if (mAttachmentPawn != null)
            {
                float loadTime = mWeapons.GetLoadDuration();
                // Example: a 2 s reload clip with a new load duration of 1.6 s gets speed 1.25.
                if (mCurReloadAnimLength != loadTime)
                {
                    mCurReloadAnimLength = loadTime;
                    if (ReloadAnim != string.Empty)
                    {
                        if (loadTime > 0 && mAttachmentPawn[ReloadAnim] != null)
                        {
                            mAttachmentPawn.SetSpeed(ReloadAnim, mAttachmentPawn[ReloadAnim].length / loadTime);
                        }
                    }
                }
            }

            // Special Show
            if (mSpecialShowCurState != (int)mWeapons.TelescopeState)
            {
                // The state is recorded only once the pawn exists, so a change seen before loading
                // is applied later. Target transforms are looked up by name across the whole pawn
                // hierarchy. ZOOM applies the configured euler angles, and any other state zeroes
                // them.
                if (mMeshObjs[0] != null)
                {
                    mSpecialShowCurState = (int)mWeapons.TelescopeState;

                    Transform[] trans = mMeshObjs[0].GetComponentsInChildren<Transform>();
                    for (int i = 0; i < mSpecialShow.Length; i++)
                    {
                        if (mSpecialShow[i] != null)
                        {
                            if (mSpecialShow[i] != string.Empty)
                            {
                                Transform destination = EngineUtil.FindTransformByName(trans, mSpecialShow[i]);
                                if (destination == null)
                                {
                                    continue;
                                }
                                if (mWeapons.TelescopeState == WPNTELESTATE.ZOOM)
                                {
                                    destination.localEulerAngles = mSpecialShowRotation[i];
                                }
                                else
                                {
                                    destination.localEulerAngles = Vector3.zero;
                                }
                            }
                        }
                    }
                }
            }

            // set camera fov
            if (mWeapon1stCamera != null)
            {
                // While visible, the aim FOV from WeaponCameraRevert is used only when the
                // telescope is zoomed and the FOV already differs from the base. Otherwise the
                // base FOV is forced back.
                if (mWepCameraRevert != null)
                {
                    if (IsVisible)
                    {
                        if (mWeapons.TelescopeState == WPNTELESTATE.ZOOM && IsFirstPersonCameraZoomed())
                        {
                            mWeapon1stCamera.fieldOfView = mWepCameraRevert.weaponCamFOVAim;
                        }
                        else
                        {
                            mWeapon1stCamera.fieldOfView = mWeapon1stCameraFOV;
                        }
                    }
                }
            }

            // Runs after pose, reload speed, rotations and field of view have been updated for
            // this frame.
            UpdateAttachment();
        }

        public override AnimEventHandler GetAnimEventHandler()
        {
            return this.AnimEventHandler;
        }

        /// <summary>
        /// Adds walk bobbing to the camera offset. The offset is first reset to its base local
        /// position, then x and z offsets are added. Bob weight is the instigator's bob speed
        /// divided by speedBobWeightConst + speedBobWeightScale; for example, speed 3 over 6 gives
        /// 0.5.
        /// </summary>
        void ApplyClientWeaponCameraBobbing()
        {
            float bobForSpeed = mWepCameraRevert.speedBobWeightConst + mWepCameraRevert.speedBobWeightScale;
            float bobWeightFactor = mWeapons.Instigator.GetWeaponBobSpeed() / bobForSpeed;

            mWpnCameraLocalOffset.transform.localPosition = mWpnCameraLocalPos;

            // Below a weight of 0.01, the offset is lerped toward zero with a factor that grows
            // from the time the weight dropped, reaching zero within 0.1 s.
            if (bobWeightFactor < 0.01f)
            {
                if (mOriginalBobTime < 0.01f)
                {
                    mOriginalBobTime = Time.time;
                }
                mWpnCameraBobOffset = Vector3.Lerp(mWpnCameraBobOffset, Vector3.zero, Mathf.Clamp01((Time.time - mOriginalBobTime) / 0.1f));
            }
            else
            {
                mOriginalBobTime = 0f;
                int bobIndex = (int)WPNTELESTATE.Normal;
                if (mWeapons.TelescopeState == WPNTELESTATE.ZOOM)
                {
                    bobIndex = (int)WPNTELESTATE.ZOOM;
                }
                float bobForAmp = mWepCameraRevert.ampBobWeightConst + mWepCameraRevert.ampBobWeightScale;
                float bobXAmp = mWepCameraRevert.bobAmp[bobIndex] / bobForAmp;

                // The phase rate falls as weight rises: with fixedDeltaTime 0.02, weight 0 adds
                // 0.22 per step and weight 1 adds 0.04. x follows the sine of the phase; z follows
                // the sine at half that rate with a tenth of the amplitude. Both are then scaled
                // by bobDamp for the current telescope state.
                mWpnCameraBobTimer += Time.fixedDeltaTime * (11.0f - 9.0f * bobWeightFactor);
                mWpnCameraBobOffset.x = bobXAmp * bobWeightFactor * Mathf.Sin(mWpnCameraBobTimer * 1.0f);

                // With fixedDeltaTime 0.02, the multiplier is 1.8 - 0.05 = 1.75.
                mWpnCameraBobHitTimer = mWpnCameraBobHitTimer * (1.8f - Mathf.Min(1.0f, 2.5f * Time.fixedDeltaTime));
                mWpnCameraBobOffset.z = mWpnCameraBobHitTimer + 0.1f * bobXAmp * bobWeightFactor * Mathf.Sin(mWpnCameraBobTimer * 0.5f);
                float bobYamp = mWepCameraRevert.bobDamp[bobIndex];
                mWpnCameraBobOffset.x = bobYamp * mWpnCameraBobOffset.x;
                mWpnCameraBobOffset.z = (0.2f + 0.8f * bobYamp) * mWpnCameraBobOffset.z;
            }

            mWpnCameraLocalOffset.transform.localPosition += new Vector3(mWpnCameraBobOffset.x, 0f, mWpnCameraBobOffset.z);
        }

        /// <summary>
        /// Moves the weapon camera, not a mesh. Its world position becomes its parent's local
        /// position plus inPos, and its world euler angles become its parent's local euler angles
        /// plus inRot.
        /// </summary>
        void SetWeaponMeshTransform(Vector3 inPos, Vector3 inRot)
        {
            Vector3 fixedUp = mWeapon1stCamera.transform.parent.localEulerAngles + inRot;
            mWeapon1stCamera.transform.position = mWeapon1stCamera.transform.parent.localPosition + inPos;
            mWeapon1stCamera.transform.eulerAngles = fixedUp;
        }

        /// <summary>
        /// After animation, turns camera-root rotation into weapon swing, bobs the camera offset
        /// and copies the offset's pose to the weapon camera. Returns early while hidden or before
        /// the view is built.
        /// </summary>
        public void LateUpdate()
        {
            if (mWeapons == null)
            {
                return;
            }
            if (IsVisible == false)
            {
                return;
            }
            if (mWpnCameraLocalOffset == null)
            {
                return;
            }

            Transform trans = Cameras.CachedCameraRootTransform;

            float deltaTime = Time.fixedDeltaTime;
            // The first call only stores the forward. Later calls compute swing only while the
            // root forward differs from the stored one, using Vector3's approximate inequality.
            if (mAttachForward == null)
            {
                mAttachForward = trans.forward;
            }
            else if (mAttachForward != trans.forward && deltaTime > 0)
            {
                mAttachEuler.x = trans.eulerAngles.x;
                mAttachEuler.y = trans.eulerAngles.y;

                // Yaw change drives x, and pitch change drives y with the sign flipped. Both are
                // scaled per second by swingSpeed and clamped to plus or minus swingAmt. Example:
                // a 0.5 degree yaw change with swingSpeed 0.001 and deltaTime 0.02 gives 0.025.
                float l_x = Mathf.DeltaAngle(mAttachEulerLastest.y, mAttachEuler.y) * (swingSpeed / deltaTime);
                l_x = Mathf.Clamp(l_x, -swingAmt, swingAmt);

                float l_y = Mathf.DeltaAngle(mAttachEulerLastest.x, mAttachEuler.x) * -(swingSpeed / deltaTime);
                l_y = Mathf.Clamp(l_y, -swingAmt, swingAmt);

                // The velocity variables start at 0 on every call, so each SmoothDamp step starts
                // from rest.
                float v1 = 0;
                float v2 = 0;
                float v3 = 0;
                float v4 = 0;

                mAttachEulerLastest.x = Mathf.SmoothDampAngle(mAttachEulerLastest.x, mAttachEuler.x, ref v1, dampSpeed, 99999, deltaTime);
                mAttachEulerLastest.y = Mathf.SmoothDampAngle(mAttachEulerLastest.y, mAttachEuler.y, ref v2, dampSpeed, 99999, deltaTime);

                // The Last values damp toward the targets set on the previous call, before this
                // call's targets replace them below.
                mAttachXLast = Mathf.SmoothDamp(mAttachXLast, mAttachX, ref v3, dampSpeedReturn, 99999, deltaTime);
                mAttachYLast = Mathf.SmoothDamp(mAttachYLast, mAttachY, ref v4, dampSpeedReturn, 99999, deltaTime);

                mAttachX = l_x;
                mAttachY = l_y;

                // The shell slot is pushed back from its rest position by the damped swing.
                if (mSlotTrans != null)
                    mSlotTrans.localPosition = mWpnCameraBoltBackLocalPos - new Vector3(mAttachXLast, mAttachYLast, 0);
            }

            ApplyClientWeaponCameraBobbing();
            // The camera takes the bobbed world pose of the offset object.
            SetWeaponMeshTransform(mWpnCameraLocalOffset.transform.position, mWpnCameraLocalOffset.transform.eulerAngles);
        }

        /// <summary>
        /// On select, restores the base FOV and puts the camera at the rest pose captured at load
        /// or by the Normal branch, before the base class handles selection.
        /// </summary>
        public override bool PlaySelect(bool isSelect)
        {
            if (isSelect)
            {
                if (mWeapon1stCamera != null)
                {
                    mWeapon1stCamera.fieldOfView = mWeapon1stCameraFOV;
                    SetWeaponMeshTransform(mWpnCameraPos, mWpnCameraRot.eulerAngles);
                }
            }

            return base.PlaySelect(isSelect);
        }
    }
}
