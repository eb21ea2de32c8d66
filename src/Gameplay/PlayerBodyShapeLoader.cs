using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Loads one PvP player's body shape and dresses its skin on it, and answers for the body:
    /// its bones, hit boxes, visibility, animation event handler and ragdoll copy.
    /// </summary>
    public sealed class PlayerBodyShapeLoader : ObClassBase
    {
        public int BodyShapeId
        {
            get { return bodyShapeId; }
            // The setter is private, so the id can change only from inside this class.
            private set
            {
                bodyShapeId = value;
            }
        }

        Transform BodyShapeParent
        {
            get { return bodyShapeParent; }
            set { bodyShapeParent = value; }
        }

        NetGame.PlayerApp.PlayerSkinParam SkinParam
        {
            get { return skinParam; }
            set { skinParam = value; }
        }

        private NetGame.PlayerApp.OnBodyShapeReady bodyShapeReadyFunc = null;

        Vector3 bodyScale = Vector3.one;

        NetGame.NetPawnBase netOwner = null;
        private string bodyShapeUrl = null;
        /// <summary>
        /// Three pairs of name and Transform below hold named attachment points found on the loaded
        /// body.
        /// </summary>
        string[] pointNames = new string[ConstantTable.ayn(95864)];
        string pointNameA = null;

        Transform pointA = null;
        string pointNameB = null;
        Transform pointB = null;
        string pointNameC = null;
        Transform pointC = null;

        Transform[] points = new Transform[ConstantTable.ayn(95868)];
        UnityEngine.Object loadedAsset;


        private GameObject bodyShapeObj = null;

        /// <summary>
        /// Pairs each hit-box position with its collider; stays null until something fills it.
        /// </summary>
        private List<KeyValuePair<HitBoxPos, Collider>> hitBoxColliders = null;

        /// <summary>
        /// Each loader owns its own skin instance, so skins are never shared between players.
        /// </summary>
        NetGame.PlayerApp.PlayerSkin skin = new NetGame.PlayerApp.PlayerSkin();
        /// <summary>
        /// Counts outstanding loads.
        /// </summary>
        int loadCounter = 0;
        int bodyShapeId;
        Transform bodyShapeParent;
        NetGame.PlayerApp.PlayerSkinParam skinParam;

        /// <summary>
        /// The body model.
        /// </summary>
        public GameObject gameObject
        {
            get { return bodyShapeObj; }
        }

        /// <summary>
        /// Dresses the player: a new body shape is loaded from its "BodyShape" table row (bone names,
        /// url, scale) under a node of RootTrans, and once it is in, the skin is put on it and
        /// DealBodyShapeReadyFunc gets its animation event handler; with the body already in, only
        /// the skin is changed. DealSkinReadyFunc runs when the skin is on.
        /// </summary>
        public void UpdateSkin(NetGame.PlayerApp.PlayerAppParam param)
        {
            netOwner = param.NetOwner;
            bodyShapeReadyFunc = param.DealBodyShapeReadyFunc;
            SkinParam = new NetGame.PlayerApp.PlayerSkinParam();
            SkinParam.SkinId = param.SkinId;
            SkinParam.DealSkinReadyFunc = param.DealSkinReadyFunc;

            if (bodyShapeObj != null && BodyShapeId == param.BodyShapeId)
            {
                DressSkin();
                return;
            }

            BodyShapeId = param.BodyShapeId;
            if (BodyShapeParent == null)
            {
                BodyShapeParent = new GameObject("BodyShape" + BodyShapeId).transform;
                BodyShapeParent.parent = param.RootTrans;
                BodyShapeParent.localPosition = Vector3.zero;
                BodyShapeParent.localRotation = Quaternion.identity;
                BodyShapeParent.localScale = Vector3.one;
            }

            CSVTable table = CSVTableBundle.Load("BodyShape");
            pointNames[0] = table[BodyShapeId]["LeftWeaponBone"];
            pointNames[1] = table[BodyShapeId]["RightWeaponBone"];
            pointNames[2] = table[BodyShapeId]["BackWeaponBone"];
            pointNameA = table[BodyShapeId]["RootBone"];
            pointNameB = table[BodyShapeId]["UpperRootBone"];
            pointNameC = table[BodyShapeId]["NamePositionBone"];
            bodyShapeUrl = table[BodyShapeId]["BodyShape"];
            bodyScale.x = CastUtil.ParseFloat(table[BodyShapeId]["Scale_X"], 1);
            bodyScale.y = CastUtil.ParseFloat(table[BodyShapeId]["Scale_Y"], 1);
            bodyScale.z = CastUtil.ParseFloat(table[BodyShapeId]["Scale_Z"], 1);

            loadCounter++;
            ResKit.ObjCache.StartDownload(new string[] { bodyShapeUrl }, OnBodyShapeLoaded, null, ResKit.ObjCache.CacheType.Cache, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.BodyShape), true);
        }

        /// <summary>
        /// Builds the body once its asset is in; a load that a newer one replaced is skipped.
        /// </summary>
        private void OnBodyShapeLoaded()
        {
            loadCounter--;
            if (loadCounter > 0)
            {
                return;
            }
            loadedAsset = ResKit.ObjCache.GetObj(bodyShapeUrl);
            if (loadedAsset == null || BodyShapeParent == null)
            {
                Debug.LogError("create bodyshape error. Url=" + bodyShapeUrl);
                return;
            }

            if (bodyShapeObj != null)
            {
                skin.Uinit();
                GameObject.DestroyImmediate(bodyShapeObj);
            }
            bodyShapeObj = EngineUtil.CreateMesh(BodyShapeParent, loadedAsset, true);
            bodyShapeObj.transform.localScale = bodyScale;

            Transform[] targets = bodyShapeObj.GetComponentsInChildren<Transform>();
            foreach (Transform t in targets)
            {
                for (int i = 0; i < pointNames.Length && i < points.Length; i++)
                {
                    if (pointNames[i] != null && t.name == pointNames[i])
                    {
                        points[i] = t;
                    }
                }
                if (t.name == pointNameA)
                {
                    pointA = t;
                }
                if (t.name == pointNameB)
                {
                    pointB = t;
                }
                if (t.name == pointNameC)
                {
                    pointC = t;
                }
            }

            hitBoxColliders = ProcessHitBoxes(bodyShapeObj);

            AnimEventHandler handler = bodyShapeObj.GetComponent<AnimEventHandler>();
            if (handler == null)
            {
                handler = bodyShapeObj.AddComponent<AnimEventHandler>();
            }
            handler.OwnerType = AnimEventHandler.HandlerOwnerType.PLAYER;

            DressSkin();
            if (bodyShapeReadyFunc != null)
            {
                bodyShapeReadyFunc(handler);
            }
        }

        /// <summary>
        /// Puts the skin of SkinParam on the body, in place of the one worn.
        /// </summary>
        private void DressSkin()
        {
            skin.Uinit();
            SkinParam.BodyShape = bodyShapeObj;
            skin.Init(SkinParam);
        }

        /// <summary>
        /// Strips joints and rigidbodies from the body and keeps only the hit-box colliders, as
        /// triggers owned by the player on the player skeleton layer.
        /// </summary>
        private List<KeyValuePair<HitBoxPos, Collider>> ProcessHitBoxes(GameObject obj)
        {
            List<KeyValuePair<HitBoxPos, Collider>> results = new List<KeyValuePair<HitBoxPos, Collider>>();
            foreach (Transform child in obj.GetComponentsInChildren<Transform>())
            {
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
                        flag.NetOwner = netOwner;
                        child.gameObject.layer = LayerDefine.NET_PLAYER_SKELETON;
                        results.Add(new KeyValuePair<HitBoxPos, Collider>(flag.Pos, collider));
                    }
                    else
                    {
                        GameObject.DestroyImmediate(collider);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// The attachment bones, by slot (left hand, right hand, back).
        /// </summary>
        public Transform[] GetPartSockets()
        {
            return points;
        }

        public NetGame.NetPawnBase GetPawnBase()
        {
            return netOwner;
        }

        public Transform GetRootBone()
        {
            return pointA;
        }

        public Transform GetUpperBodyBone()
        {
            return pointB;
        }

        public GameObject GetModelObject()
        {
            return bodyShapeObj;
        }

        /// <summary>
        /// Shows or hides every renderer of the body and its skin.
        /// </summary>
        public void ShowBody(bool show)
        {
            if (BodyShapeParent == null)
            {
                return;
            }
            foreach (Renderer r in BodyShapeParent.GetComponentsInChildren<Renderer>())
            {
                r.enabled = show;
            }
        }

        /// <summary>
        /// Moves the hit boxes to the ignore-raycast layer, or back to the player skeleton layer.
        /// </summary>
        public void IgnoreRaycast(bool ignore)
        {
            if (hitBoxColliders == null)
            {
                return;
            }
            foreach (KeyValuePair<HitBoxPos, Collider> hitBox in hitBoxColliders)
            {
                if (hitBox.Value != null)
                {
                    hitBox.Value.gameObject.layer = ignore ? LayerDefine.Ignore_Ray_Layer : LayerDefine.NET_PLAYER_SKELETON;
                }
            }
        }

        /// <summary>
        /// A ragdoll copy of the body in its current pose, wearing copies of the skin parts; null
        /// ragdoll object before the body is in.
        /// </summary>
        public RagdollData CreateRagdoll()
        {
            RagdollData data = new RagdollData();
            data.RigibodyList = new List<Rigidbody>();
            if (loadedAsset == null || bodyShapeObj == null)
            {
                return data;
            }

            GameObject ragdoll = new GameObject("Ragdoll" + BodyShapeId);
            GameObject body = GameObject.Instantiate(loadedAsset, bodyShapeObj.transform.position, bodyShapeObj.transform.rotation) as GameObject;
            body.transform.parent = ragdoll.transform;
            body.transform.localScale = bodyScale;
            NetGame.PlayerApp.RagdollSkin ragdollSkin = ragdoll.AddComponent<NetGame.PlayerApp.RagdollSkin>();
            ragdollSkin.InitBodyShape(body);

            Transform[] ragdollBones = ragdoll.GetComponentsInChildren<Transform>();
            foreach (Transform t in bodyShapeObj.GetComponentsInChildren<Transform>())
            {
                Transform target = EngineUtil.FindTransformByName(ragdollBones, t.name);
                if (target != null)
                {
                    target.position = t.position;
                    target.rotation = t.rotation;
                    target.localScale = t.localScale;
                }
            }
            ragdollSkin.InitMesh(skin.MeshTObjs);

            data.RagdollObj = ragdoll;
            data.RigibodyList.AddRange(ragdoll.GetComponentsInChildren<Rigidbody>());
            return data;
        }

        /// <summary>
        /// The body's animation event handler, or null before the body is in.
        /// </summary>
        public AnimEventHandler GetAnimEventHandler()
        {
            return bodyShapeObj != null ? bodyShapeObj.GetComponent<AnimEventHandler>() : null;
        }
    }
}
