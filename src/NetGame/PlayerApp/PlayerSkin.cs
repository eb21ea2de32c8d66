/*
 * Dresses a body model with skin parts loaded from asset bundles and binds them to the body's
 * skeleton. Init builds a container beside the body with an LODGroup and two roots, one for full
 * parts and one for low-detail parts; LoadSkin then reads the part urls from a CSV row and starts
 * one or two downloads. Each download callback instantiates the loaded parts under its root,
 * points every SkinnedMeshRenderer's bones at the body's same-named bones and rebuilds the LOD
 * levels; only the full set calls DealSkinReadyFunc. Uinit destroys the part instances and drops
 * all references. InitByBodyShape and InitByMeshT copy already loaded parts onto another body
 * without downloading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NetGame.PlayerApp
{
    /// <summary>
    /// Init uses BodyShape's parent as the place for the skin container, so BodyShape must already
    /// have a parent.
    /// </summary>
    public class PlayerSkinParam
    {
        public GameObject BodyShape;
        public int SkinId;
        public OnSkinReady DealSkinReadyFunc;
    }

    public class PlayerSkin
    {
        GameObject templateMesh = null;
        Transform rootBone = null;
        LODGroup lodGroup = null;
        Transform rootObjBone = null;
        Transform rootObjBoneLow = null;
        
        /// <summary>
        /// OnAllDownloadFinish uses the same index i across mUrls, meshObjs and meshTObjs; the
        /// low-detail arrays pair up the same way.
        /// </summary>
        string[] mUrls = new string[Gameplay.ConstantTable.ayn(96052)];
        string[] mUrlsLow = new string[Gameplay.ConstantTable.ayn(96056)];
        GameObject[] meshObjs = new GameObject[Gameplay.ConstantTable.ayn(96060)];
        GameObject[] meshObjsLow = new GameObject[Gameplay.ConstantTable.ayn(96064)];

        /// <summary>
        /// These are the loaded bundle assets, not instances, so RagdollSkin can instantiate fresh
        /// copies. Uinit drops them without destroying them.
        /// </summary>
        GameObject[] meshTObjs = new GameObject[Gameplay.ConstantTable.ayn(96068)];
        public int SkinId { set; get; }

        OnSkinReady DealSkinReadyFunc { set; get; }

        public GameObject[] MeshTObjs
        {
            get
            {
                return meshTObjs;
            }
        }

        public GameObject[] MeshObjs
        {
            get
            {
                return meshObjs;
            }
        }

        //---------------------------------------------------------------------
        // 方法
        //---------------------------------------------------------------------

        public void Init(PlayerSkinParam param)
        {
            templateMesh = param.BodyShape;
            SkinId = param.SkinId;
            DealSkinReadyFunc = param.DealSkinReadyFunc;
            // rootBone is the body's parent node, not a bone of the body, so the container sits
            // beside the body.
            rootBone = param.BodyShape.transform.parent;
            // A container left by an earlier Init under the same name is detached and destroyed at
            // once, because Uinit only drops its reference.
            var oldObj = rootBone.FindChild(Gameplay.StringTable.ays(45587));
            
            if (oldObj != null)
            {
                oldObj.parent = null;
                UnityEngine.Object.DestroyImmediate(oldObj.gameObject);
            }

            GameObject g_rootObj = new GameObject(Gameplay.StringTable.ays(45587));
            g_rootObj.transform.parent = rootBone;
            g_rootObj.layer = rootBone.gameObject.layer;
            g_rootObj.transform.localPosition = Vector3.zero;
            g_rootObj.transform.localRotation = Quaternion.identity;
            g_rootObj.transform.localScale = Vector3.one;
            // This LODGroup switches between the two roots built below once ResetLOD fills it.
            lodGroup = g_rootObj.GetComponent<LODGroup>();
            if (lodGroup == null)
            {
                lodGroup = g_rootObj.AddComponent<LODGroup>();
            }

            GameObject root1 = new GameObject(Gameplay.StringTable.ays(45604));
            root1.transform.parent = g_rootObj.transform;
            root1.layer = g_rootObj.layer;
            root1.transform.localPosition = Vector3.zero;
            root1.transform.localRotation = Quaternion.identity;
            root1.transform.localScale = Vector3.one;
            rootObjBone = root1.transform;

            GameObject root2 = new GameObject(Gameplay.StringTable.ays(45621));
            root2.transform.parent = g_rootObj.transform;
            root2.layer = g_rootObj.layer;
            root2.transform.localPosition = Vector3.zero;
            root2.transform.localRotation = Quaternion.identity;
            root2.transform.localScale = Vector3.one;
            rootObjBoneLow = root2.transform;

            // Parts are built only in the download callbacks, not here.
            LoadSkin(SkinId);
        }

        public void InitByBodyShape(GameObject bodyShape)
        {
            // Only the body and its parent are set; no container or LODGroup is made, so
            // InitByMeshT puts parts directly beside the body.
            templateMesh = bodyShape;
            rootBone = bodyShape.transform.parent;
            SkinId = Gameplay.ConstantTable.ayn(95872);
        }

        public void InitByMeshT(GameObject[] meshT)
        {
            // Bones are collected once from the body, so each part's bones can be matched by name.
            Transform[] bones = templateMesh.GetComponentsInChildren<Transform>();
            for (int i = Gameplay.ConstantTable.ayn(95876); i < Gameplay.ConstantTable.ayn(95892); i += Gameplay.ConstantTable.ayn(95888))
            {
                // Empty slots in meshT are skipped, and any part already in that slot stays.
                if (meshT[i] == null) continue;
                    
                if (meshObjs[i] != null)
                {
                    UnityEngine.Object.Destroy(meshObjs[i]);
                    meshObjs[i] = null;
                }

                // The copy's world pose, as instantiated, is reused as its local pose under
                // rootBone. This keeps the part's authored offsets relative to the body's parent.
                meshObjs[i] = UnityEngine.Object.Instantiate(meshT[i]);
                Vector3 position = meshObjs[i].transform.position;
                Quaternion rotation = meshObjs[i].transform.rotation;
                Vector3 localScale = meshObjs[i].transform.localScale;
                meshObjs[i].transform.parent = rootBone;
                meshObjs[i].transform.localPosition = position;
                meshObjs[i].transform.localRotation = rotation;
                meshObjs[i].transform.localScale = localScale;
                EngineUtil.ChangeLayer(meshObjs[i], meshObjs[i].transform.parent.gameObject.layer);
                List<Transform> nbones = new List<Transform>();

                SkinnedMeshRenderer smr = meshObjs[i].GetComponentInChildren<SkinnedMeshRenderer>();
                
                // A bone missing from the body is logged and added as null. This keeps the list
                // the same length and order as smr.bones, which the mesh's bone weights index
                // into.
                foreach (Transform oldTrans in smr.bones)
                {
                    Transform newTrans = EngineUtil.FindTransformByName(bones, oldTrans.name);

                    if (newTrans == null)
                    {
                        UnityEngine.Debug.LogError(Gameplay.StringTable.ays(1336));
                    }

                    nbones.Add(newTrans);
                }

                smr.bones = nbones.ToArray();
                // The renderer's root bone is also swapped for the body's bone of the same name.
                smr.rootBone = EngineUtil.FindTransformByName(bones, smr.rootBone.name);
                smr.sharedMesh.RecalculateBounds();
            }
        }

        public void Uinit()
        {
            // The container node stays in the hierarchy; the next Init finds it by name and
            // destroys it.
            templateMesh = null;
            rootBone = null;
            lodGroup = null;
            rootObjBone = null;
            rootObjBoneLow = null;
            SkinId = Gameplay.ConstantTable.ayn(95896); 
            for (int i = Gameplay.ConstantTable.ayn(95900); i < mUrls.Length; i += Gameplay.ConstantTable.ayn(95904))
            {
                mUrls[i] = null;
            }

            for (int i = Gameplay.ConstantTable.ayn(95908); i < mUrlsLow.Length; i += Gameplay.ConstantTable.ayn(95912))
            {
                mUrlsLow[i] = null;
            }

            // Part instances of both sets are destroyed immediately, so they are gone before a
            // following Init in the same frame builds new ones.
            for (int i = Gameplay.ConstantTable.ayn(95916); i < meshObjs.Length; i += Gameplay.ConstantTable.ayn(95920))
            {
                if (meshObjs[i] != null)
                    UnityEngine.Object.DestroyImmediate(meshObjs[i]);
                meshObjs[i] = null;
            }

            for (int i = Gameplay.ConstantTable.ayn(95924); i < meshObjsLow.Length; i += Gameplay.ConstantTable.ayn(95928))
            {
                if (meshObjsLow[i] != null)
                    UnityEngine.Object.DestroyImmediate(meshObjsLow[i]);
                meshObjsLow[i] = null;
            }

            // Templates are only dropped, not destroyed, because they are the cached loaded
            // assets.
            for (int i = Gameplay.ConstantTable.ayn(95932); i < meshTObjs.Length; i += Gameplay.ConstantTable.ayn(95936))
            {
                meshTObjs[i] = null;
            }
        }

        void LoadSkin(int skinId)
        {

            // Only the table-indexed slot gets a url; other slots keep what Uinit or earlier loads
            // left there.
            GetBundelUrl(skinId, out mUrls[Gameplay.ConstantTable.ayn(95940)], out mUrlsLow[Gameplay.ConstantTable.ayn(95944)]);

            ResKit.ObjCache.StartDownload(mUrls, OnAllDownloadFinish, null, (ResKit.ObjCache.CacheType)Gameplay.ConstantTable.ayn(95948),
                ResKit.ABContainer.GetABPathType((ResKit.ResGroup)Gameplay.ConstantTable.ayn(95952)), Gameplay.ConstantTable.ayn(95956) != 0);

            // The low-detail download starts only when the row has a low url. Without one, the low
            // root stays empty and ResetLOD builds a single level.
            if (!string.IsNullOrEmpty(mUrlsLow[Gameplay.ConstantTable.ayn(95960)]))
            {
                ResKit.ObjCache.StartDownload(mUrlsLow, OnAllDownloadFinishLow, null,
                (ResKit.ObjCache.CacheType)Gameplay.ConstantTable.ayn(95964), ResKit.ABContainer.GetABPathType((ResKit.ResGroup)Gameplay.ConstantTable.ayn(95968)), Gameplay.ConstantTable.ayn(95972) != 0);
            }
        }

        void OnAllDownloadFinish()
        {
            // If Uinit ran before the download finished, templateMesh is null: no part is built
            // and ResetLOD returns early, but DealSkinReadyFunc is still called below.
            if (templateMesh != null)
            {
                Transform[] bones = templateMesh.GetComponentsInChildren<Transform>();
            
                for (int i = Gameplay.ConstantTable.ayn(95976); i < mUrls.Length; i += Gameplay.ConstantTable.ayn(95988))
                {
                    if (mUrls[i] == null) continue;
                    var target = ResKit.ObjCache.GetObj(mUrls[i]);
                    // The url slot is cleared once read, so a repeated callback skips it and the
                    // next LoadSkin starts from an empty slot.
                    mUrls[i] = null;

                    if (target == null) continue;

                    // A part already in this slot is replaced; Destroy removes it at the end of
                    // the frame.
                    if (meshObjs[i] != null)
                    {
                        UnityEngine.Object.Destroy(meshObjs[i]);
                        meshObjs[i] = null;
                    }

                    
                    // The asset is kept as the template for ragdoll copies; the instance is what
                    // the player wears.
                    meshTObjs[i] = (GameObject)target;
                    meshObjs[i] = (GameObject)UnityEngine.Object.Instantiate(target);

                    Vector3 position = meshObjs[i].transform.position;
                    Quaternion rotation = meshObjs[i].transform.rotation;
                    Vector3 localScale = meshObjs[i].transform.localScale;
                    meshObjs[i].transform.parent = rootObjBone;
                    meshObjs[i].transform.localPosition = position;
                    meshObjs[i].transform.localRotation = rotation;
                    meshObjs[i].transform.localScale = localScale;
                    // Parts take the container root's layer, which Init copied from the body's
                    // parent node.
                    EngineUtil.ChangeLayer(meshObjs[i], meshObjs[i].transform.parent.gameObject.layer);
                    List<Transform> nbones = new List<Transform>();
                    var smr = meshObjs[i].GetComponentInChildren<SkinnedMeshRenderer>();
                    // A part without a SkinnedMeshRenderer is placed but not rebound.
                    if (smr != null)
                    {
                        foreach (Transform oldTrans in smr.bones)
                        {
                            Transform newTrans = EngineUtil.FindTransformByName(bones, oldTrans.name);

                            if (newTrans == null)
                            {
                                UnityEngine.Debug.LogError(Gameplay.StringTable.ays(1336));
                            }
                            nbones.Add(newTrans);
                        }

                        smr.bones = nbones.ToArray();
                        smr.rootBone = EngineUtil.FindTransformByName(bones, smr.rootBone.name);
                        if (smr.sharedMesh != null)
                        {
                            smr.sharedMesh.RecalculateBounds();
                        }
                    }
                    
                }
            }
                
            // LOD levels are rebuilt after each set arrives, so whichever download finishes last
            // completes both levels.
            ResetLOD();

            if (DealSkinReadyFunc != null)
            {
                DealSkinReadyFunc();
            }
        }
        
        

        /// <summary>
        /// Works like OnAllDownloadFinish for the low-detail set, except that no templates are kept
        /// and no callback is called.
        /// </summary>
        void OnAllDownloadFinishLow()
        {
            if (templateMesh != null)
            {
                Transform[] bones = templateMesh.GetComponentsInChildren<Transform>();

                for (int i = Gameplay.ConstantTable.ayn(95992); i < mUrlsLow.Length; i += Gameplay.ConstantTable.ayn(96004))
                {
                    if (mUrlsLow[i] == null) continue;
                    var target = ResKit.ObjCache.GetObj(mUrlsLow[i]);
                    mUrlsLow[i] = null;

                    if (target == null) continue;

                    if (meshObjsLow[i] != null)
                    {
                        UnityEngine.Object.Destroy(meshObjsLow[i]);
                        meshObjsLow[i] = null;
                    }


                    meshObjsLow[i] = (GameObject)UnityEngine.Object.Instantiate(target);

                    Vector3 position = meshObjsLow[i].transform.position;
                    Quaternion rotation = meshObjsLow[i].transform.rotation;
                    Vector3 localScale = meshObjsLow[i].transform.localScale;
                    meshObjsLow[i].transform.parent = rootObjBoneLow;
                    meshObjsLow[i].transform.localPosition = position;
                    meshObjsLow[i].transform.localRotation = rotation;
                    meshObjsLow[i].transform.localScale = localScale;
                    EngineUtil.ChangeLayer(meshObjsLow[i], meshObjsLow[i].transform.parent.gameObject.layer);
                    List<Transform> nbones = new List<Transform>();
                    var smr = meshObjsLow[i].GetComponentInChildren<SkinnedMeshRenderer>();
                    if (smr != null)
                    {
                        foreach (Transform oldTrans in smr.bones)
                        {
                            Transform newTrans = EngineUtil.FindTransformByName(bones, oldTrans.name); ;

                            if (newTrans == null)
                            {
                                UnityEngine.Debug.LogError(Gameplay.StringTable.ays(1336));
                            }

                            nbones.Add(newTrans);
                        }

                        smr.bones = nbones.ToArray();
                        smr.rootBone = EngineUtil.FindTransformByName(bones, smr.rootBone.name);
                        if (smr.sharedMesh != null)
                        {
                            smr.sharedMesh.RecalculateBounds();
                        }
                    }

                }
            }

            ResetLOD();
        }

        void ResetLOD()
        {
            // Both roots exist only between Init and Uinit; at other times the LOD group is left
            // unchanged.
            if (rootObjBone == null || rootObjBoneLow == null) return;
            var lod_renderers = new List<Renderer[]>();
            var nr1 = rootObjBone.GetComponentsInChildren<Renderer>(Gameplay.ConstantTable.ayn(96008) != 0);
            var r1 = nr1;
            var nr2 = rootObjBoneLow.GetComponentsInChildren<Renderer>(Gameplay.ConstantTable.ayn(96012) != 0);
            var r2 = nr2;
            // Roots without renderers are skipped, so the group gets zero, one or two levels, full
            // detail before low.
            if (r1.Length > Gameplay.ConstantTable.ayn(96016))
                lod_renderers.Add(r1);
            if (r2.Length > Gameplay.ConstantTable.ayn(96020))
                lod_renderers.Add(r2);

            int lods_count = lod_renderers.Count;
            LOD[] lods = new LOD[lods_count];
            for (int i = Gameplay.ConstantTable.ayn(96024); i < lods.Length; i += Gameplay.ConstantTable.ayn(96048))
            {
                // The last level gets one table height; earlier levels get a height computed from
                // their index and table values.
                bool last = i == lods.Length - Gameplay.ConstantTable.ayn(96028);
                lods[i] = new LOD(last ? Gameplay.ConstantTable.nif(96032) : (Gameplay.ConstantTable.nif(96036) / ((i + Gameplay.ConstantTable.ayn(96040)) * Gameplay.ConstantTable.ayn(96044))),
                    lod_renderers[i]);
            }

            if (lodGroup != null)
            {
                lodGroup.SetLODS(lods);
                lodGroup.RecalculateBounds();
            }
        }

        void GetBundelUrl(int id, out string url, out string urlLow)
        {
            url = null;
            urlLow = null;

            // Skin id 0 returns both urls as null without reading the table.
            if (id == 0) return;

            var table = CSVTableBundle.Load(Gameplay.StringTable.ays(832));
            // A failed row or column lookup is swallowed. A url read before the failure is kept,
            // so url can be set while urlLow is null.
            try
            {
                url = table[id][Gameplay.StringTable.ays(849)];
                urlLow = table[id][Gameplay.StringTable.ays(45636)];
            }
            catch (System.Exception)
            {
            }
        }
    }
}
