/*
 * Loads one body model for a player pawn and extracts what the pawn needs from it. Init reads the
 * model's row from the BodyShape CSV table (bone names, asset path, scale) and starts an
 * asynchronous download. OnAllDownloadFinish then instantiates the model under a per-shape parent
 * node, resolves the named bones, turns flagged colliders into trigger hit boxes, starts the
 * appearance object and hands a configured AnimEventHandler back to the pawn. Until that callback
 * runs, the body, bone and hit box accessors return null. CreateRagdollObject builds a separate
 * physics copy of the asset, posed like the live body.
 */
using System;
using System.Collections.Generic;
using ResKit;
using UnityEngine;

namespace GameBase
{
    public class PawnBodyShape
    {
        /// <summary>
        /// Receives the AnimEventHandler configured on the loaded body; Init binds it to the owner
        /// pawn's OnBodyShapeDownloadFinish.
        /// </summary>
        public delegate void OnDownloadFinish(AnimEventHandler handler);

        //身体形象Id
        private int mBodyShapeId;
        //拥有身体形象的玩家对象
        private PlayerPawnBase mOwnerPawn;
        //父节点
        private Transform mParent;
        //使用属性配置
        private PawnPropertyBase mUseProperty;
        //是不是第一人称视角
        private bool mFistView;
        //外部下载完成的回调方法
        private OnDownloadFinish mNotify;
        //身体形象的资源
        private UnityEngine.Object mBodyShapeAsset;
        //加载完脚本之后Mesh的比例
        private Vector3 m_BodyShapeScale = Vector3.one;
        //身体形象实体对象
        private GameObject mBodyShape;
        //下载时任务的Key
        private long mDownKey;
        //下载的地址
        private string mUrl;
        //左右手两个武器挂载点的骨骼名称
        private string[] mWeaponBoneNames = new string[2];
        /// <summary>
        /// Read from the BackWeaponBone column and resolved into mWeaponBoneBack once the body is
        /// loaded.
        /// </summary>
        private string mWeaponBoneNameBack;
        /// <summary>
        /// Read from the NamePositionBone column and resolved into mNamePositionBone once the body
        /// is loaded.
        /// </summary>
        private string mNamePositionBoneName;
        //左右手两个武器挂载点的骨骼
        private Transform[] mWeaponBones = new Transform[2];
        /// <summary>
        /// Stays null if no transform in the loaded body carries the configured back bone name.
        /// </summary>
        private Transform mWeaponBoneBack;
        private Transform mNamePositionBone;
        //根节点的骨骼名称
        private string mRootBoneName;
        /// <summary>
        /// Null until the download finishes, or if the configured name matches no transform.
        /// </summary>
        private Transform mRootBone;
        //腰部上部分的节点
        private string mUpperRootBoneName;
        private Transform mUpperRootBone;
        //身体模型的碰撞盒，临时值
        private List<KeyValuePair<HitBoxPos, Collider>> mHitBoxes;
        //外观态度对象
        private PawnApp mAppObj = new PawnApp();
        //使用状态
        private bool mEnable = false;
        //隐藏时缓存的层次
        private int mOldLayer;
        public PawnBodyShape() { }

        //////////访问器
        //身体形象Id
        public int BodyShapeId { get { return mBodyShapeId; } }
        //拥有身体形象的玩家对象
        public PlayerPawnBase OwnerPawn { get { return mOwnerPawn; } }
        /// <summary>
        /// Null until OnAllDownloadFinish instantiates the model, and null again after Uinit.
        /// </summary>
        public GameObject BodyShapeObj { get { return mBodyShape; } }
        //左右手两个武器挂载点的骨骼
        public Transform[] WeaponBones { get { return this.mWeaponBones; } }
        public Transform WeaponBoneBack { get { return this.mWeaponBoneBack; } }
        public Transform NamePositionBone { get { return mNamePositionBone; } }
        //根节点的骨骼
        public Transform RootBone { get { return mRootBone; } }
        //腰部上部分的节点
        public Transform UpperRootBone { get { return this.mUpperRootBone; } }
        //碰撞盒信息
        public List<KeyValuePair<HitBoxPos, Collider>> HitBoxes { get { return mHitBoxes; } }
        /// <summary>
        /// Forwarded from the appearance object, which is initialised with the body after the
        /// download.
        /// </summary>
        public GameObject[] MeshObjs { get { return mAppObj.MeshObjs; } }
        public bool Enable { set { mEnable = value; } }

        /// <summary>
        /// Must run before any other use. It creates a parent node named BodyShape plus the id
        /// under the pawn with an identity local transform, so the body later inherits the pawn's
        /// placement. Bone names, asset path and per-axis scale all come from the table row keyed
        /// by bodyShapeId. The download completes later, so the accessors are still null when Init
        /// returns.
        /// </summary>
        public void Init(int bodyShapeId, PlayerPawnBase pawn)
        {
            mBodyShapeId = bodyShapeId;
            mOwnerPawn = pawn;

            mParent = new GameObject("BodyShape" + mBodyShapeId).transform;
            mParent.transform.parent = pawn.gameObject.transform;
            mParent.transform.localPosition = Vector3.zero;
            mParent.transform.localRotation = Quaternion.identity;
            mParent.transform.localScale = Vector3.one;

            mUseProperty = pawn.UseProperty;
            mFistView = pawn.FirstView;
            mNotify = new OnDownloadFinish(pawn.OnBodyShapeDownloadFinish);

            CSVTable table = CSVTableBundle.Load("BodyShape");
            mWeaponBoneNames[0] = table[mBodyShapeId]["LeftWeaponBone"];
            mWeaponBoneNames[1] = table[mBodyShapeId]["RightWeaponBone"];
            mWeaponBoneNameBack = table[mBodyShapeId]["BackWeaponBone"];
            mNamePositionBoneName = table[mBodyShapeId]["NamePositionBone"];
            mRootBoneName = table[mBodyShapeId]["RootBone"];
            mUpperRootBoneName = table[mBodyShapeId]["UpperRootBone"];
            mUrl = table[mBodyShapeId]["BodyShape"];
            // Each axis comes from its own column, and the result is applied as localScale to both
            // the live body and any ragdoll copy.
            m_BodyShapeScale.x = CastUtil.ParseFloat(table[mBodyShapeId]["Scale_X"], 1);
            m_BodyShapeScale.y = CastUtil.ParseFloat(table[mBodyShapeId]["Scale_Y"], 1);
            m_BodyShapeScale.z = CastUtil.ParseFloat(table[mBodyShapeId]["Scale_Z"], 1);

            // Completion is reported through OnAllDownloadFinish, which then fetches the loaded
            // asset with ObjCache.GetObj(mUrl).
            ObjCache.StartDownload(new string[] { mUrl }, OnAllDownloadFinish,
                                    null, ObjCache.CacheType.Cache, ABContainer.GetABPathType(ResGroup.BodyShape), true);
        }
        /// <summary>
        /// Releases the appearance object before the body it was built on. The instantiated body is
        /// destroyed immediately rather than at the end of the frame.
        /// </summary>
        public void Uinit()
        {
            mBodyShapeAsset = null;
            mNotify = null;
            mAppObj?.Uinit();
            if (mBodyShape != null)
            {
                GameObject.DestroyImmediate(mBodyShape);
                mBodyShape = null;
            }
        }
        //创建布娃娃对象
        public GameObject CreateRagdollObject()
        {
            // Returns null while the asset has not finished loading. The ragdoll is a fresh
            // instance of the asset rather than a clone of the live body. It therefore keeps
            // whatever rigidbodies and joints the asset has, which ProcessBodyShape removes only
            // from the live instance.
            GameObject ragdoll = null;
            if (mBodyShapeAsset != null)
            {
                ragdoll = new GameObject("Ragdoll" + mBodyShapeId);
                GameObject body = GameObject.Instantiate(mBodyShapeAsset, mOwnerPawn.gameObject.transform.position, mOwnerPawn.gameObject.transform.rotation) as GameObject;
                body.transform.parent = ragdoll.transform;
                body.transform.localScale = m_BodyShapeScale;
                RagdollApp self = ragdoll.AddComponent<RagdollApp>();
                self.InitBody(body);

                // The pawn's RagdollRigidbody list is cleared before filling, so right after this
                // loop it holds only this ragdoll's rigidbodies.
                mOwnerPawn.RagdollRigidbody.Clear();
                Rigidbody j; Rigidbody[] jnts = ragdoll.GetComponentsInChildren<Rigidbody>();
                for (int i = 0; i < jnts.Length; i++)
                {
                    j = jnts[i];
                    j.sleepVelocity = 10;
                    j.sleepAngularVelocity = 10;
                    mOwnerPawn.RagdollRigidbody.Add(j);
                }

                // Copies the current pose. Each transform of the live body is looked up by name in
                // the ragdoll hierarchy, and a match takes its world position, rotation and local
                // scale. Transforms with no counterpart keep their instantiated pose. Without a
                // live body this step is skipped.
                if (mBodyShape != null)
                {
                    ragdoll.transform.position = mBodyShape.transform.position;
                    ragdoll.transform.rotation = mBodyShape.transform.rotation;
                    Transform[] srcBones = ragdoll.GetComponentsInChildren<Transform>();
                    Transform t; Transform[] targetBones = mBodyShape.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < targetBones.Length; i++)
                    {
                        t = targetBones[i];
                        if (t == null) continue;

                        Transform target = EngineUtil.FindTransformByName(srcBones, t.name);
                        if (target != null)
                        {
                            target.position = t.position;
                            target.rotation = t.rotation;
                            target.localScale = t.localScale;
                        }
                    }
                }
                // Mesh objects are passed from the live body's appearance object.
                self.InitMesh(mAppObj.MeshTObjs);
            }
            return ragdoll;
        }

        /// <summary>
        /// Null before the download finishes. After it, OnAllDownloadFinish has added the component
        /// if the asset lacked one.
        /// </summary>
        public AnimEventHandler GetAnimEventHandler()
        {
            if(mBodyShape != null)
            {
                return mBodyShape.GetComponent<AnimEventHandler>();
            }
            return null;
        }

        /// <summary>
        /// The container calls this each frame, but only for its active shape.
        /// </summary>
        public void Update()
        {
            mAppObj?.Update();
        }

        //下载完成之后随之要做的初始化
        private void OnAllDownloadFinish()
        {
            mDownKey = 0;
            // Uinit clears the notify callback, so a download finishing after teardown is dropped.
            if (mNotify == null)
            {
                return;
            }
            // A null asset is logged and loading stops here. The pawn is then never notified, and
            // the body, bones and hit boxes stay null.
            mBodyShapeAsset = ObjCache.GetObj(mUrl);
            if (mBodyShapeAsset == null)
            {
                Debug.LogError("create bodyshape error. Url=" + mUrl);
                return;
            }

            // Placed under mParent so it follows the pawn. The table scale replaces whatever local
            // scale the instance had.
            mBodyShape = EngineUtil.CreateMesh(mParent, mBodyShapeAsset, true);
            mBodyShape.transform.localScale = m_BodyShapeScale;

            //如下是为了在加载身体之后取得一些骨骼信息
            Transform t; Transform[] targets = mBodyShape.GetComponentsInChildren<Transform>();
            // Every transform is compared with each configured name. If several transforms share a
            // name, the last one in GetComponentsInChildren order wins. Names that match nothing
            // leave their bone null.
            for (int i = 0; i < targets.Length; i++)
            {
                t = targets[i];
                for (int j = 0; j < mWeaponBoneNames.Length && j < mWeaponBones.Length; j++)
                {
                    if (t.name == mWeaponBoneNames[j])
                    {
                        mWeaponBones[j] = t;
                    }
                }
                if (t.name == mWeaponBoneNameBack)
                {
                    mWeaponBoneBack = t;
                }
                if (t.name == mNamePositionBoneName)
                {
                    mNamePositionBone = t;
                }
                if (t.name == mRootBoneName)
                {
                    mRootBone = t;
                }
                if (t.name == mUpperRootBoneName)
                {
                    mUpperRootBone = t;
                }
            }

            mHitBoxes = ProcessBodyShape(mBodyShape);

            // The appearance object reports its own completion to the pawn's OnAppLoadFinish,
            // separately from the mNotify call at the end of this method.
            mAppObj.Init(mBodyShape, mUseProperty, new PawnApp.OnAppLoadFinish(mOwnerPawn.OnAppLoadFinish));
            OwnerPawn.AnimFinish();

            // A handler is added if the asset has none. It is set up as a player handler with the
            // view mode captured in Init and the sound and effect group ids from the pawn's
            // property.
            AnimEventHandler handler = mBodyShape.GetComponent<AnimEventHandler>();
            if (handler == null)
            {
                handler = mBodyShape.AddComponent<AnimEventHandler>();
            }
            if (handler != null)
            {
                handler.OwnerType = AnimEventHandler.HandlerOwnerType.Player;
                handler.FirstView = mFistView;
                handler.PlayerSoundGroupId = mUseProperty.SoundGroupId;
                handler.PlayerEffectGroupId = mUseProperty.EffectGroupId;
            }
            mNotify?.Invoke(handler);
        }

        //处理身体的碰撞盒信息
        private List<KeyValuePair<HitBoxPos, Collider>> ProcessBodyShape(GameObject obj)
        {
            // Strips physics from the animated body. Every CharacterJoint and Rigidbody in the
            // hierarchy is destroyed immediately. A collider carrying a HitBoxFlag becomes a
            // trigger on the Default layer, owned by this pawn; any other collider is destroyed.
            // Example: a flagged collider on one bone and an unflagged collider on another yield a
            // single (flag.Pos, collider) pair, and the second bone is left with no collider.
            KeyValuePair<HitBoxPos, Collider> temp;
            List<KeyValuePair<HitBoxPos, Collider>> results = new List<KeyValuePair<HitBoxPos, Collider>>();
            //Process physical properties  
            Transform child; Transform[] transforms = obj.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transforms.Length; i++)
            {
                child = transforms[i];
                // The joint is removed first because it depends on the Rigidbody on the same
                // object, and Unity refuses to remove a Rigidbody while a joint still needs it.
                CharacterJoint joint = child.GetComponent<CharacterJoint>();
                if (joint != null)
                {
                    GameObject.DestroyImmediate(joint);
                }

                Rigidbody rigidbody = child.GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    GameObject.DestroyImmediate(rigidbody);
                }

                Collider collider = child.GetComponent<Collider>(); 
                if (collider != null)
                {
                    HitBoxFlag flag = child.GetComponent<HitBoxFlag>();
                    if (flag != null)
                    {
                        collider.isTrigger = true;
                        flag.Owner = OwnerPawn;
                        temp = new KeyValuePair<HitBoxPos, Collider>(flag.Pos, collider);
                        results.Add(temp);
                        child.gameObject.layer = GameLayer.Default;
                    }
                    else
                    {
                        GameObject.DestroyImmediate(collider);
                    }
                }
            }
            return results;
        }

        //显示身体模型对象的实体
        public void ShowObj(bool show)
        {
            // Only the renderers are toggled, so the body is hidden without being deactivated and
            // its colliders stay active.
            if (mParent != null)
            {
                Renderer r; Renderer[] rs = mParent.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < rs.Length; i++)
                {
                    r = rs[i];
                    if (r != null)
                    {
                        r.enabled = show;
                    }
                }
            }
        }

        /// <summary>
        /// Switches colliders between a remembered layer and IgnoreRaycast. On ignore, the parent's
        /// layer is saved unless it is already IgnoreRaycast, and only colliders on that saved
        /// layer are moved. On restore, every collider on IgnoreRaycast goes back to the saved
        /// layer. ProcessBodyShape puts hit boxes on Default, so they switch only while the parent
        /// is on Default. If restore runs before any ignore, mOldLayer is still 0.
        /// </summary>
        public void IgnoreRaycast(bool ignore)
        {
            if (mParent != null)
            {
                Collider[] cs = mParent.GetComponentsInChildren<Collider>();
                if (ignore)
                {
                    if (mParent.gameObject.layer != GameLayer.IgnoreRaycast)
                    {
                        mOldLayer = mParent.gameObject.layer;
                    }
                }
                foreach (Collider c in cs)
                {
                    if (ignore)
                    {
                        if (c.gameObject.layer == mOldLayer)
                        {
                            c.gameObject.layer = GameLayer.IgnoreRaycast;
                        }
                    }
                    else if (c.gameObject.layer == GameLayer.IgnoreRaycast)
                    {
                        c.gameObject.layer = mOldLayer;
                    }
                }
            }
        }
    }
}
