/*
 * Builds and swaps the attached meshes of a character whose template mesh sits under a root bone.
 * Init builds a child object with an LODGroup and two roots, one for normal meshes and one for low
 * meshes. CheckAppChage compares the property's AppId with the last applied one, looks up URLs for
 * the pawnres.a_beibao slot and starts downloads. The finish callbacks instantiate each downloaded
 * object, rebind its skinned bones by name to the template's transforms and rebuild the LOD
 * levels. mLoading and mLoadingLow block new checks while a download is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using prwCfg;

namespace GameBase
{
    public class PawnApp
    {
        /// <summary>
        /// Called after the normal meshes finish loading and the LOD group has been rebuilt; it is
        /// not called for the low meshes.
        /// </summary>
        public delegate void OnAppLoadFinish();
        protected OnAppLoadFinish mNotify = null;

        private GameObject templateMesh = null;
        private Transform rootBone = null;
        private LODGroup lodGroup = null;
        private Transform rootObjBone = null;
        private Transform rootObjBoneLow = null;

        private PawnPropertyBase thePty = null;
        /// <summary>
        /// Last appearance id that was applied; 0 means none, and GetBundelUrl returns null URLs
        /// for it.
        /// </summary>
        public int AppId = 0;
        private bool mLoading = false;
        private bool mLoadingLow = false;
        /// <summary>
        /// Per-slot arrays, each sized pawnres.a_num and indexed by the pawnres slot constants. A
        /// non-null URL marks a slot that is still waiting to load; the finish callbacks set it
        /// back to null once they read it.
        /// </summary>
        private string[] mUrls = new string[pawnres.a_num];
        private string[] mUrlsLow = new string[pawnres.a_num];
        private GameObject[] meshObjs = new GameObject[pawnres.a_num];
        private GameObject[] meshObjsLow = new GameObject[pawnres.a_num];
        /// <summary>
        /// The objects returned by ResKit.ObjCache, not copies made here, so Uinit clears these
        /// entries but never destroys them.
        /// </summary>
        private GameObject[] meshTObjs = new GameObject[pawnres.a_num];
        private bool mNeedUpdate = false;
        public GameObject[] MeshTObjs { get { return meshTObjs; } }
        public GameObject[] MeshObjs { get { return meshObjs; } }


        /// <summary>
        /// Rebuilds the helper hierarchy under the template's parent, replacing any child named
        /// Define.StaticBoneTName left from an earlier Init. The static bone gets the LODGroup, and
        /// the two root objects under it receive the normal and low instances. All three get the
        /// root bone's layer and an identity local transform.
        /// </summary>
        public void Init(GameObject mesh, PawnPropertyBase p, OnAppLoadFinish notify)
        {
            templateMesh = mesh;
            rootBone = mesh.transform.parent;
            Transform StaticBone = rootBone.FindChild(Define.StaticBoneTName);
            if (StaticBone != null)
            {
                // The old object is detached before DestroyImmediate, so the FindChild lookup
                // above cannot match it again during the same frame.
                StaticBone.parent = null;
                GameObject.DestroyImmediate(StaticBone.gameObject);
            }

            GameObject obj = new GameObject(Define.StaticBoneTName);
            obj.transform.parent = rootBone;
            obj.layer = rootBone.gameObject.layer;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            lodGroup = obj.GetComponent<LODGroup>();
            if (lodGroup == null)
                lodGroup = obj.AddComponent<LODGroup>();

            GameObject objRoot = new GameObject(Define.RootObjTName);
            objRoot.transform.parent = obj.transform;
            objRoot.layer = obj.layer;
            objRoot.transform.localPosition = Vector3.zero;
            objRoot.transform.localRotation = Quaternion.identity;
            objRoot.transform.localScale = Vector3.one;
            rootObjBone = objRoot.transform;

            GameObject objRootLow = new GameObject(Define.RootObjTNameLow);
            objRootLow.transform.parent = obj.transform;
            objRootLow.layer = obj.layer;
            objRootLow.transform.localPosition = Vector3.zero;
            objRootLow.transform.localRotation = Quaternion.identity;
            objRootLow.transform.localScale = Vector3.one;
            rootObjBoneLow = objRootLow.transform;

            thePty = p;
            AppId = 0;
            mNotify = notify;
        }

        /// <summary>
        /// Light setup that only records the template, its parent and the update flag. It builds no
        /// LOD hierarchy and leaves thePty and the notify callback as they are.
        /// </summary>
        public void Init(GameObject mesh, bool needUpdate)
        {
            templateMesh = mesh;
            rootBone = mesh.transform.parent;
            AppId = 0;
            mNeedUpdate = needUpdate;
        }

        /// <summary>
        /// Resets every field and destroys the normal and low instances at once. Loading flags are
        /// cleared, but a download already started will still call back later.
        /// </summary>
        public void Uinit()
        {
            templateMesh = null;
            rootBone = null;
            lodGroup = null;
            rootObjBone = null;
            rootObjBoneLow = null;

            thePty = null;

            AppId = 0;
            mLoading = false;
            mLoadingLow = false;

            for (int i = 0; i < mUrls.Length; ++i) mUrls[i] = null;
            for (int i = 0; i < mUrlsLow.Length; ++i) mUrlsLow[i] = null;
            for (int i = 0; i < meshObjs.Length; ++i)
            {
                if (meshObjs[i] != null)
                    GameObject.DestroyImmediate(meshObjs[i]);
                meshObjs[i] = null;
            }
            for (int i = 0; i < meshObjsLow.Length; ++i)
            {
                if (meshObjsLow[i] != null)
                    GameObject.DestroyImmediate(meshObjsLow[i]);
                meshObjsLow[i] = null;
            }
            for (int i = 0; i < meshTObjs.Length; ++i)
            {
                meshTObjs[i] = null;
            }
        }

        /// <summary>
        /// Polls for appearance changes each time it is called, but only when the second Init
        /// turned updating on.
        /// </summary>
        public void Update()
        {
            if (mNeedUpdate)
                CheckAppChage(thePty);
        }

        public void CheckAppChage(PawnPropertyBase pty)
        {
            if (pty == null)
                return;
            //这两个接口内mLoading都变成true了,这里如果再判断表示属性ID变化了则会有问题
            //比如玩家挂上翅膀后大量移动跳动，则在加载完翅膀进入OnAllChanaged后让mLoading=false,
            //这时候pawn的属性id还没变,接着又执行CheckAppChage,则因为pty.AppId != AppId继续加
            //载1次beibao(然而属性没变)
            if (mLoading || mLoadingLow) return;
            bool bLoadNothing = false;

            // Only the pawnres.a_beibao slot is driven by AppId. If the new id gives no URL, the
            // current instance in that slot is removed right away. For example, an id of 0 yields
            // null URLs, so both the normal and low instances of the slot are destroyed and the
            // LOD levels are rebuilt without them.
            if (pty.AppId != AppId)
            {
                GetBundelUrl(pty.AppId, out mUrls[pawnres.a_beibao], out mUrlsLow[pawnres.a_beibao]);
                int slot = pawnres.a_beibao;
                if (mUrls[slot] == null && meshObjs[slot] != null)
                {
                    GameObject.DestroyImmediate(meshObjs[slot]);
                    meshObjs[slot] = null;
                    meshTObjs[slot] = null;
                }
                if (mUrlsLow[slot] == null && meshObjsLow[slot] != null)
                {
                    GameObject.DestroyImmediate(meshObjsLow[slot]);
                    meshObjsLow[slot] = null;
                }
                ResetLOD();
                AppId = pty.AppId;
                bLoadNothing = true;
            }


            // The whole mUrls array goes to the download, so any other slot with a non-null URL is
            // loaded in the same batch.
            if (bLoadNothing)
            {
                mLoading = true;
                ResKit.ObjCache.StartDownload(mUrls, OnAllDownloadFinish, null,
                    ResKit.ObjCache.CacheType.PreCache, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.ab_pawnObjs), false);
            }

            // Low meshes load whenever any slot has a non-empty low URL, with or without an AppId
            // change. The loop goes on even though the normal download may already have started.
            // Since OnAllDownloadFinishLow nulls the URLs, a finished batch is not requested
            // again.
            bool isNull = true;
            for (int i = 0; i < pawnres.a_num; i++)
            {
                if (mUrlsLow[i] != null)
                {
                    if (mUrlsLow[i] != string.Empty)
                    {
                        isNull = false;
                        break;
                    }
                }
            }
            if (!isNull)
            {
                mLoadingLow = true;
                ResKit.ObjCache.StartDownload(mUrlsLow, OnAllDownloadFinishLow, null,
                    ResKit.ObjCache.CacheType.PreCache, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.ab_pawnObjs), false);
            }

        }

        public void OnAllDownloadFinish()
        {
            // Cleared first, so CheckAppChage can start a new round as soon as this callback runs.
            mLoading = false;
            if (templateMesh != null)
            {
                // Every transform in the template. Bones of the new mesh are matched against it by
                // name.
                Transform[] temp = templateMesh.GetComponentsInChildren<Transform>();
                for (int i = 0; i < pawnres.a_num; i++)
                {
                    if (mUrls[i] == null) continue;
                    Object obj = ResKit.ObjCache.GetObj(mUrls[i]);
                    // Cleared before the null check, so a slot whose object is missing from the
                    // cache is dropped instead of being retried.
                    mUrls[i] = null;
                    if (obj == null) continue;
                    if (meshObjs[i] != null)
                    {
                        // Destroy is deferred to the end of the frame in Unity, so the old
                        // instance still exists, though detached from this array, while the new
                        // one is set up.
                        GameObject.Destroy(meshObjs[i]);
                        meshObjs[i] = null;
                    }
                    meshTObjs[i] = (GameObject)obj;
                    meshObjs[i] = (GameObject)GameObject.Instantiate(obj);
                    // The prefab's own world position, rotation and scale are read before it is
                    // reparented and then reused as local values. The asset's transform therefore
                    // becomes its offset from the root.
                    Vector3 pos = meshObjs[i].transform.position;
                    Quaternion rot = meshObjs[i].transform.rotation;
                    Vector3 vec = meshObjs[i].transform.localScale;
                    meshObjs[i].transform.parent = rootObjBone;
                    meshObjs[i].transform.localPosition = pos;
                    meshObjs[i].transform.localRotation = rot;
                    meshObjs[i].transform.localScale = vec;

                    EngineUtil.ChangeLayer(meshObjs[i], meshObjs[i].transform.parent.gameObject.layer);

                    List<Transform> boneList = new List<Transform>();
                    SkinnedMeshRenderer sk = meshObjs[i].GetComponentInChildren<SkinnedMeshRenderer>();
                    if (sk != null)
                    {
                        // Each bone of the asset is replaced with the template transform of the
                        // same name, which keeps the order of the bones array. An unmatched name
                        // is logged and stays in the list as null, so the bone indices still line
                        // up.
                        foreach (Transform tt in sk.bones)
                        {
                            Transform t = EngineUtil.FindTransformByName(temp, tt.name);
                            if (t == null)
                                Debug.LogError(Define.FindBoneErrorHintInfo);
                            boneList.Add(t);
                        }
                        sk.bones = boneList.ToArray();
                        sk.rootBone = EngineUtil.FindTransformByName(temp, sk.rootBone.name);
                        if (sk.sharedMesh != null)
                        {
                            sk.sharedMesh.RecalculateBounds();
                        }
                    }
                }

            }
            // Runs even when nothing was loaded, so the LOD levels always match the children now
            // under the two roots.
            ResetLOD();

            if (mNotify != null) mNotify();
        }

        /// <summary>
        /// Same steps as OnAllDownloadFinish, but for the low URLs and instances under
        /// rootObjBoneLow. It records no cache objects in meshTObjs and calls no notify.
        /// </summary>
        public void OnAllDownloadFinishLow()
        {
            mLoadingLow = false;
            if (templateMesh != null)
            {
                Transform[] temp = templateMesh.GetComponentsInChildren<Transform>();
                for (int i = 0; i < pawnres.a_num; i++)
                {
                    if (mUrlsLow[i] == null) continue;
                    Object obj = ResKit.ObjCache.GetObj(mUrlsLow[i]);
                    mUrlsLow[i] = null;
                    if (obj == null) continue;
                    if (meshObjsLow[i] != null)
                    {
                        GameObject.Destroy(meshObjsLow[i]);
                        meshObjsLow[i] = null;
                    }

                    meshObjsLow[i] = (GameObject)GameObject.Instantiate(obj);
                    Vector3 pos = meshObjsLow[i].transform.position;
                    Quaternion rot = meshObjsLow[i].transform.rotation;
                    Vector3 vec = meshObjsLow[i].transform.localScale;
                    meshObjsLow[i].transform.parent = rootObjBoneLow;
                    meshObjsLow[i].transform.localPosition = pos;
                    meshObjsLow[i].transform.localRotation = rot;
                    meshObjsLow[i].transform.localScale = vec;

                    EngineUtil.ChangeLayer(meshObjsLow[i], meshObjsLow[i].transform.parent.gameObject.layer);

                    List<Transform> boneList = new List<Transform>();
                    SkinnedMeshRenderer sk = meshObjsLow[i].GetComponentInChildren<SkinnedMeshRenderer>();
                    if (sk != null)
                    {
                        foreach (Transform tt in sk.bones)
                        {
                            Transform t = EngineUtil.FindTransformByName(temp, tt.name);
                            if (t == null)
                                Debug.LogError(Define.FindBoneErrorHintInfo);
                            boneList.Add(t);

                        }
                        sk.bones = boneList.ToArray();
                        sk.rootBone = EngineUtil.FindTransformByName(temp, sk.rootBone.name);
                        if (sk.sharedMesh != null)
                        {
                            sk.sharedMesh.RecalculateBounds();
                        }
                    }
                }
            }
            ResetLOD();
        }

        /// <summary>
        /// Copies already-loaded cache objects, such as another PawnApp's MeshTObjs, without
        /// downloading. Instances go directly under rootBone and not under the LOD roots, so
        /// ResetLOD does not count them. Unlike the download callbacks, it assumes each object has
        /// a SkinnedMeshRenderer with a shared mesh.
        /// </summary>
        public void InitByMeshT(GameObject[] meshT)
        {
            Transform[] temp = templateMesh.GetComponentsInChildren<Transform>();
            for (int i = 0; i < pawnres.a_num; i++)
            {
                if (meshT[i] == null) continue;
                if (meshObjs[i] != null)
                {
                    GameObject.Destroy(meshObjs[i]);
                    meshObjs[i] = null;
                }

                meshObjs[i] = GameObject.Instantiate(meshT[i]);
                Vector3 pos = meshObjs[i].transform.position;
                Quaternion rot = meshObjs[i].transform.rotation;
                Vector3 vec = meshObjs[i].transform.localScale;
                meshObjs[i].transform.parent = rootBone;
                meshObjs[i].transform.localPosition = pos;
                meshObjs[i].transform.localRotation = rot;
                meshObjs[i].transform.localScale = vec;
                EngineUtil.ChangeLayer(meshObjs[i], meshObjs[i].transform.parent.gameObject.layer);

                List<Transform> boneList = new List<Transform>();
                SkinnedMeshRenderer sk = meshObjs[i].GetComponentInChildren<SkinnedMeshRenderer>();
                foreach (Transform tt in sk.bones)
                {
                    Transform t = EngineUtil.FindTransformByName(temp, tt.name);
                    if (t == null)
                        Debug.LogError(Define.FindBoneErrorHintInfo);
                    boneList.Add(t);
                }
                sk.bones = boneList.ToArray();
                sk.rootBone = EngineUtil.FindTransformByName(temp, sk.rootBone.name);
                sk.sharedMesh.RecalculateBounds();
            }
        }

        private void ResetLOD()
        {
            // Both roots exist only after the first Init, so a PawnApp set up with the second Init
            // never touches an LODGroup.
            if (rootObjBone == null || rootObjBoneLow == null)
                return;
            List<Renderer[]> listRenderer = new List<Renderer[]>();
            Renderer[] rendererList = rootObjBone.GetComponentsInChildren<Renderer>(true);
            Renderer[] rendererList2 = rootObjBoneLow.GetComponentsInChildren<Renderer>(true);

            // A root with no renderers gives no level, so the group has between zero and two
            // levels.
            if (rendererList.Length > 0)
                listRenderer.Add(rendererList);
            if (rendererList2.Length > 0)
                listRenderer.Add(rendererList2);

            int count = listRenderer.Count;
            LOD[] lods = new LOD[count];
            for (int i = 0; i < lods.Length; i++)
            {
                // The last level always gets threshold 0. With both roots filled, level 0 gets
                // 1/(0+1) = 1.0 with the normal renderers and level 1 gets 0 with the low ones.
                // With only one root filled, its renderers form a single level at 0.
                bool last = i == lods.Length - 1;
                lods[i] = new LOD(last ? 0.0f : (1.0f) / (((float)i + 1) * 1), listRenderer[i]);
            }
            if (lodGroup != null)
            {
                lodGroup.SetLODS(lods);
                lodGroup.RecalculateBounds();
            }
        }

        /// <summary>
        /// Both outputs stay null for id 0, and the table is not loaded then. Any exception from
        /// the table lookup is swallowed. If only the second column read fails, url keeps its value
        /// and urlLow stays null.
        /// </summary>
        private void GetBundelUrl(int id, out string url, out string urlLow)
        {
            url = null;
            urlLow = null;
            if (id == 0)
                return;
            CSVTable t = CSVTableBundle.Load("PawnAppConfig");
            try
            {
                url = t[id]["StrAsset"];
                urlLow = t[id]["StrAssetLowLevel"];
            }
            catch (System.Exception)
            { }
        }

    }
}
