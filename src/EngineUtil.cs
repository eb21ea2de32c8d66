using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using GameBase;
using NetGame;
using ICSharpCode.SharpZipLib.Zip;

public class EngineUtil
{
    private static Dictionary<int,bool> mClipFlagDic = new Dictionary<int, bool>();
    private static Dictionary<int, bool> ImageAnimFlagDic = new Dictionary<int, bool>();
    public static void ChangeLayer(GameObject obj, int layer)
    {
        if (obj == null)
        {
            Debug.LogError("Changing Layer but go=null, layer=" + layer);
            return;
        }

        Transform var ;

        Transform[] gos = obj.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < gos.Length; i++)
        {
            var = gos[i];
            var.gameObject.layer = layer;
        }
    }
    
    public static Transform FindTransformByName(Component[] objs, string name)
    {
        foreach (Component var in objs)
        {
            if (var.name == name)
            {
                return var.transform;
            }
        }

        return null;
    }

    public static void ShowObj(GameObject obj, bool show)
    {
        Renderer[] rends = obj.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in rends)
        {
            if (rend != null)
                rend.enabled = show;
        }
    }
    
    public static void RemoveRagdollData(GameObject obj)
    {
        Transform [] trans = obj.GetComponentsInChildren<Transform>();
        for (int i=0; i<trans.Length; i++)
        {
            Transform tr = trans[i] ;

            CharacterJoint joint = tr.GetComponent<CharacterJoint>();
            if( joint != null ){
                GameObject.DestroyImmediate(joint);
            }

            Rigidbody body = tr.GetComponent<Rigidbody>();
            if (body != null)
            {
                GameObject.DestroyImmediate(body);
            }

            Collider coll = tr.GetComponent<Collider>();
            if (coll != null)
            {
                GameObject.DestroyImmediate(coll);
            }
        }
    }

    //Check Terrain type
    public static TextureType GetTextureType(TerrainCollider collider, Vector3 position)
    {
        TextureType type = TextureType.Concrete;

        position -= collider.transform.position;
        Vector3 terrainSize = collider.terrainData.size;

        Vector2 resolution;
        resolution.x = collider.terrainData.alphamapWidth;
        resolution.y = collider.terrainData.alphamapHeight;

        int mapX = (int)((position.x / terrainSize.x) * resolution.x + 0.5f);
        int mapZ = (int)((position.z / terrainSize.z) * resolution.y + 0.5f);
        if (mapX < 0 || mapX >= collider.terrainData.alphamapWidth
            || mapZ < 0 || mapZ >= collider.terrainData.alphamapHeight)
        {
            return type;
        }

        float[,,] splatmapData = collider.terrainData.GetAlphamaps(mapX, mapZ, 1, 1);

        TerrainData Data = collider.terrainData;
        for (int i = 0; i < Data.splatPrototypes.Length; ++i)
        {
            if (splatmapData[0, 0, i] > 0.5f)
            {
                type = ParseTextureType(Data.splatPrototypes[i].texture.name);
            }
        }


        return type;
    }

    public static TextureType GetTextureType(Renderer r)
    {
        TextureType type = TextureType.Concrete;
        Material mat = r.material;
        if (mat == null)
        {
            mat = r.sharedMaterial;
        }

        if (mat != null)
        {
            if (mat.mainTexture != null)
            {
                type = ParseTextureType(mat.mainTexture.name);
            }
        }

        return type;
    }

    public static TextureType GetTextureType(Vector3 src,Vector3 dir,float distance,int layer)
    {
        TextureType type = TextureType.Concrete;
        while (distance >= 0.1f)
        {
            RaycastHit hit;
            if (!Physics.Raycast(src, dir, out hit, distance))
            {
                break;
            }
            if (hit.collider is MeshCollider)
            {
                MeshCollider mesh = (hit.collider as MeshCollider);
                MeshRenderer[] meshRenders = mesh.gameObject.GetComponents<MeshRenderer>();
                foreach (MeshRenderer meshRenderer in meshRenders)
                {
                    if (meshRenderer.sharedMaterial != null)
                    {
                        if (meshRenderer.sharedMaterial.mainTexture != null)
                        {
                            string name = meshRenderer.sharedMaterial.mainTexture.name;
                            type = ParseTextureType(name);
                            break;
                        }
                    }
                }
                break;
            }

            // if the hit is close, then cast one step ahead
            if (hit.distance < 1.0)
            {
                distance -= 1;
                src += dir.normalized * 1;
                continue;
            }

            distance -= hit.distance;
            src = hit.point;
        }

        return type;
    }

    private static TextureType ParseTextureType(string name)
    {
        TextureType type = TextureType.Concrete;
        if (name.IndexOf("stone") != -1)
        {
            type = TextureType.Concrete;
        }
        else if (name.IndexOf("concrete") != -1)
        {
            type = TextureType.Concrete;
        }
        else if (name.IndexOf("dirt") != -1)
        {
            type = TextureType.Dirt;
        }
        else if (name.IndexOf("crackedsoil") != -1)
        {
            type = TextureType.Crackedsoil;
        }
        else if (name.IndexOf("flesh") != -1)
        {
            type = TextureType.Flesh;
        }
        else if (name.IndexOf("grass") != -1)
        {
            type = TextureType.Grass;
        }
        else if (name.IndexOf("gravel") != -1)
        {
            type = TextureType.Gravel;
        }
        else if (name.IndexOf("snow") != -1)
        {
            type = TextureType.Snow;
        }
        else if (name.IndexOf("wood") != -1)
        {
            type = TextureType.Wood;
        }

        return type;
    }
    
    public static void AutoDestroyEffectObj(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        EffectDuration durationScript = obj.GetComponent<EffectDuration>();
        if (durationScript != null)
        {
            GameObject.Destroy(obj, durationScript.Duration);
            return;
        }

        ParticleSystem[] psArray = obj.GetComponentsInChildren<ParticleSystem>();
        if (psArray != null && psArray.Length > 0)
        {
            float maxDuration = 1.0f;
            foreach (ParticleSystem ps in psArray)
            {
                if (maxDuration < ps.duration)
                {
                    maxDuration = ps.duration;
                }
            }

            GameObject.Destroy(obj, maxDuration);
        }
        else
        {
            ParticleAnimator particleAnimator = obj.GetComponent<ParticleAnimator>();
            if (particleAnimator == null || particleAnimator.autodestruct == false)
            {
                GameObject.Destroy(obj, 3.5f);
            }
        }
    }


    public static PlayerController GetMoveAgent(SwitchRegistry level)
    {
        List<GameBase.Pawn> pawnList = new List<GameBase.Pawn>();
        foreach (GameBase.Pawn pawn in level.GetActors<GameBase.Pawn> ())
        {
            if (pawn == null)
            {
                continue;
            }
#if UNITY_ANDROID || UNITY_IOS
            if (pawn.IsLoadingMap())
                continue;
#endif
			pawnList.Add(pawn);
        }
        if (pawnList.Count == 0)
        {
            return null;
        }

        return (PlayerController)pawnList[UnityEngine.Random.Range(0, pawnList.Count)].Owner;
    }

    public static GameObject CreateMinimapMarker(Transform parent, string resource)
    {
        UnityEngine.Object prefab = Resources.Load(resource);
        if (prefab != null)
        {
            GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            obj.transform.parent = parent;
            obj.transform.localPosition = Vector2.zero;
            obj.transform.localRotation = Quaternion.identity;
            return obj;
        }
        return null;
    }

    public static bool CheckCanSee(SwitchRegistry level, Vector3 start, Vector3 ray)
    {
        foreach (PawnBase pawnBase in level.GetActors<PawnBase>())
        {
            if (null != pawnBase)
            {
#if UNITY_ANDROID || UNITY_IOS
                if (!pawnBase.Dead)
                    pawnBase.IgnoreRaycast(true);
#endif
            }
        }

        int layerMask = ~(((1 << LayerDefine.Character) | (1 << LayerDefine.Ignore_Ray_Layer)));
        bool see = !Physics.Raycast(start, ray.normalized, ray.magnitude, layerMask);

        foreach (PawnBase pawnBase in level.GetActors<PawnBase>())
        {
            if (null != pawnBase)
            {
#if UNITY_ANDROID || UNITY_IOS
                if (!pawnBase.Dead)
                    pawnBase.IgnoreRaycast(false);
#endif
            }
        }

        return see;
    }

    public static bool CheckCanSee(NetGame.NetGameLevel level, Vector3 start, Vector3 ray)
    {
        foreach (var p in level.GetNetActors<NetGame.NetPawnBase>())
        {
            if (p != null)
            {
#if UNITY_ANDROID || UNITY_IOS
                if (!p.IsDead())
                    p.IgnoreRaycast(true);
#endif
            }
        }
        int layerMask = ~(((1 << LayerDefine.Character) | (1 << LayerDefine.Ignore_Ray_Layer)));
        bool see = !Physics.Raycast(start, ray.normalized, ray.magnitude, layerMask);

        foreach (var p in level.GetNetActors<NetGame.NetPawnBase>())
        {
            if (p != null)
            {
#if UNITY_ANDROID || UNITY_IOS
                if (!p.IsDead())
                    p.IgnoreRaycast(false);
#endif
            }
        }
        return see;
    }

    public static string GetLinkPath(GameObject child)
    {
        string path = child.name;
        Transform parent = child.transform;
        while (parent.parent != null)
        {
            path = parent.parent.name + "/" + path;
            parent = parent.parent;
        }
        return path;
    }

    public static GameObject GetTopMost(GameObject child)
    {
        Transform t = child.transform;
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t.gameObject;
    }

    public static T GetComponentInParent<T>(Transform child) where T : Component
    {
        Transform tf = child;
        while (tf.parent != null)
        {
            T com = tf.GetComponent<T>();
            if (com != null)
            {
                return com;
            }
            tf = tf.parent;

        }
        return tf.GetComponent<T>();
    }

    public static bool IsA(System.Type child, System.Type parent)
    {
        if (child == null || parent == null)
        {
            return false;
        }

        return child.IsSubclassOf(parent) || child == parent;
    }



    /// <summary>
    /// Sound a projectile plays in flight: the one the local grenade plays when it is thrown.
    /// </summary>
    public const int SOUND_PROJECTILE_FLYING = (int)SoundType.ST_Ready;

    /// <summary>
    /// Puts the clips of an animation asset (a prefab holding an Animation) on target's Animation,
    /// added if missing. With addEndEvent every clip gets, once, an "OnAnimEnd" event at its end;
    /// the target's AnimEventHandler hands those to animObj.
    /// </summary>
    public static Animation CreateAnim(GameObject target, UnityEngine.Object animAsset, AnimBehaviour animObj, bool addEndEvent)
    {
        Animation anim = target.GetComponent<Animation>();
        if (anim == null)
        {
            anim = target.AddComponent<Animation>();
        }
        GameObject animPrefab = animAsset as GameObject;
        Animation source = animPrefab != null ? animPrefab.GetComponent<Animation>() : null;
        if (source != null)
        {
            foreach (AnimationState state in source)
            {
                if (addEndEvent)
                {
                    AddEndEvent(state.clip, state.name, mClipFlagDic);
                }
                anim.AddClip(state.clip, state.name);
            }
            anim.clip = source.clip;
            anim.wrapMode = source.wrapMode;
        }
        if (animObj != null)
        {
            AnimEventHandler handler = target.GetComponent<AnimEventHandler>();
            if (handler == null)
            {
                handler = target.AddComponent<AnimEventHandler>();
            }
            handler.AnimObject = animObj;
        }
        return anim;
    }

    /// <summary>
    /// Builds an animated model: the animation asset (the skeleton with its Animation) is made
    /// under parent, the children of the mesh asset are moved onto it and their skinned meshes
    /// bound to its bones by name. animObj, when given, gets the clips' end events.
    /// </summary>
    public static Animation CreateAnimAndMesh(Transform parent, UnityEngine.Object animAsset, UnityEngine.Object meshAsset, AnimBehaviour animObj = null)
    {
        GameObject root = (GameObject)GameObject.Instantiate(animAsset);
        if (parent != null)
        {
            root.transform.parent = parent;
            root.transform.localPosition = Vector3.zero;
            root.transform.localRotation = Quaternion.identity;
        }
        if (meshAsset != null)
        {
            GameObject mesh = (GameObject)GameObject.Instantiate(meshAsset);
            Transform[] bones = root.GetComponentsInChildren<Transform>();
            SkinnedMeshRenderer[] skins = mesh.GetComponentsInChildren<SkinnedMeshRenderer>();
            while (mesh.transform.childCount > 0)
            {
                Transform child = mesh.transform.GetChild(0);
                Vector3 pos = child.localPosition;
                Quaternion rot = child.localRotation;
                Vector3 scale = child.localScale;
                child.parent = root.transform;
                child.localPosition = pos;
                child.localRotation = rot;
                child.localScale = scale;
            }
            foreach (SkinnedMeshRenderer skin in skins)
            {
                Transform[] skinBones = skin.bones;
                for (int i = 0; i < skinBones.Length; i++)
                {
                    if (skinBones[i] != null)
                    {
                        Transform bone = FindTransformByName(bones, skinBones[i].name);
                        if (bone != null)
                        {
                            skinBones[i] = bone;
                        }
                    }
                }
                skin.bones = skinBones;
                if (skin.rootBone != null)
                {
                    Transform rootBone = FindTransformByName(bones, skin.rootBone.name);
                    if (rootBone != null)
                    {
                        skin.rootBone = rootBone;
                    }
                }
            }
            GameObject.Destroy(mesh);
        }
        Animation anim = root.GetComponent<Animation>();
        if (anim == null)
        {
            anim = root.AddComponent<Animation>();
        }
        if (animObj != null)
        {
            foreach (AnimationState state in anim)
            {
                AddEndEvent(state.clip, state.name, mClipFlagDic);
            }
            AnimEventHandler handler = root.GetComponent<AnimEventHandler>();
            if (handler == null)
            {
                handler = root.AddComponent<AnimEventHandler>();
            }
            handler.AnimObject = animObj;
        }
        return anim;
    }

    /// <summary>
    /// Animates a model shown in the UI: the clips of the animation asset are put on the model
    /// (as CreateAnim does), each clip with its end event added once.
    /// </summary>
    public static Animation Create3DAnim(GameObject model, UnityEngine.Object animAsset)
    {
        Animation anim = CreateAnim(model, animAsset, null, false);
        foreach (AnimationState state in anim)
        {
            AddEndEvent(state.clip, state.name, ImageAnimFlagDic);
        }
        return anim;
    }

    /// <summary>
    /// Adds an "OnAnimEnd" event with the clip's name at its end, once per clip (flags keeps
    /// which clips have it).
    /// </summary>
    private static void AddEndEvent(AnimationClip clip, string name, Dictionary<int, bool> flags)
    {
        if (clip == null || flags.ContainsKey(clip.GetHashCode()))
        {
            return;
        }
        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = "OnAnimEnd";
        animationEvent.time = clip.length;
        animationEvent.stringParameter = name;
        animationEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
        clip.AddEvent(animationEvent);
        flags[clip.GetHashCode()] = true;
    }

    public static void ClearClipFlagDic()
    {
        mClipFlagDic.Clear();
    }

	public static GameObject CreateMesh(Transform obj, UnityEngine.Object meshAsset, bool isUsePrefabPos)
    {
        Vector3 pos = Vector3.zero;
        Quaternion rot = Quaternion.identity;
        if (isUsePrefabPos)
        {
            pos = ((GameObject)meshAsset).transform.position;
            rot = ((GameObject)meshAsset).transform.rotation;
        }
        GameObject go = (GameObject)(obj != null ? GameObject.Instantiate(meshAsset, obj.position, obj.rotation) : GameObject.Instantiate(meshAsset));
        if (obj != null)
        {
            go.transform.parent = obj;
            go.transform.localPosition = pos;
            go.transform.localRotation = rot;
            go.name = obj.name + "_Mesh";
        }
        return go;
    }

    public static void ClearImageAnimFlagDic()
    {
        ImageAnimFlagDic.Clear();
    }

    public static GameObject Create3DMesh(Transform obj, UnityEngine.Object meshAsset)
    {
        
        if (GameContext.GetInstance().CurrentImageTid != GameContext.GetInstance().GetEquipments(EEquipPos.Avatar).itemId)
        {
            if (BehaviourLocator<MainCharImageView, UISystem.MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot.transform.childCount > 0)
            {
                for (int i = 0; i < BehaviourLocator<MainCharImageView, UISystem.MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot.transform.childCount; ++i)
                    GameObject.Destroy(BehaviourLocator<MainCharImageView, UISystem.MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot.GetChild(i).gameObject);
            }

            GameObject go = (GameObject)GameObject.Instantiate(meshAsset);

            if (go.transform.GetComponentsInChildren<Rigidbody>().Length > 0)
            {
                foreach (Rigidbody body in go.transform.GetComponentsInChildren<Rigidbody>())
                {
                    body.isKinematic = false;
                }
                foreach (BoxCollider box in go.transform.GetComponentsInChildren<BoxCollider>())
                {
                    box.enabled = false;
                }
            }

            ChangeLayer(go, LayerDefine.UIEffect);

            if (obj != null)
            {
                Vector3 pos = go.transform.position;
                Quaternion rot = go.transform.rotation;
                Vector3 scale = go.transform.localScale;
                go.transform.parent = obj;
                go.transform.localPosition = pos;
                go.transform.localRotation = rot;
                go.transform.localScale = scale;
            }

            return go;
        }        
        else
            return BehaviourLocator<MainCharImageView, UISystem.MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot.GetChild(0).gameObject;
    }

	public static GameObject Create3DWeaponMesh(Transform obj, UnityEngine.Object meshAsset, CharacterImageData.HandConfigInfo handInfo, CharacterImageData.HandType type)
	{
		GameObject go = (GameObject)GameObject.Instantiate(meshAsset);
		ChangeLayer (go, LayerDefine.UIEffect);
		if(type== CharacterImageData.HandType.OneHand)
        {
            go.name = "OneHandWeapon";
        }
        else
        {
            go.name = "TwoHandweapon";
        }
		
		if (obj != null)
		{
			go.transform.parent = obj;
			go.transform.localPosition = handInfo.WeaponPosition;
			Quaternion rot = Quaternion.Euler(handInfo.WeaponRotation);
			go.transform.localRotation = rot;
			go.transform.localScale = handInfo.WeaponScale;
		}
		
		return go;
	}

	public static Vector3 WorldToUIPoint(Vector3 pos,Camera camera)
	{
		Vector3 back = camera.WorldToViewportPoint(pos);
		back.x = (back.x- 0.5f)*750 / Screen.height*Screen.width;
		back.y = (back.y-0.5f)*750;
		return back;
	}

	public static float HorizontalAngle(Vector3 direction)
	{
		return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
	}

	public static void UnZip(string zipedFile, string strDirectory, string password, bool overWrite)
	{
		if (strDirectory == "")
			strDirectory = Directory.GetCurrentDirectory ();
		if (!strDirectory.EndsWith ("/"))
			strDirectory = strDirectory + "/";
		string baseFullPath = Path.GetFullPath (strDirectory);
		if (!baseFullPath.EndsWith (Path.DirectorySeparatorChar.ToString ()) && !baseFullPath.EndsWith (Path.AltDirectorySeparatorChar.ToString ()))
			baseFullPath = baseFullPath + Path.DirectorySeparatorChar;
		
		using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipedFile)))
		{
			s.Password = password;
			ZipEntry theEntry;
			
			while ((theEntry = s.GetNextEntry()) != null)
			{
				string directoryName = "";
				string pathToDir = "";
				pathToDir = theEntry.Name;
				
				if(pathToDir != "")
					directoryName = Path.GetDirectoryName(pathToDir)+"/";
				
				string fileName = Path.GetFileName(pathToDir);
				
				if (!IsInsideDirectory(baseFullPath, strDirectory + directoryName))
					continue;
				if (fileName != "" && !IsInsideDirectory(baseFullPath, strDirectory + directoryName + fileName))
					continue;
				
				Directory.CreateDirectory(strDirectory + directoryName);
				
				if (fileName != "")
				{
					if ((File.Exists(strDirectory + directoryName + fileName) && overWrite) || (!File.Exists(strDirectory + directoryName + fileName)))
					{
						using (FileStream streamWriter = File.Create(strDirectory + directoryName + fileName))
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true)
							{
								size = s.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else
								{
									break;
								}
							}
							streamWriter.Close();
						}
					}
				}
			}
			s.Close();
		}
	}

	private static bool IsInsideDirectory(string baseFullPath, string path)
	{
		string fullPath = Path.GetFullPath(path);
		if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fullPath.EndsWith(Path.AltDirectorySeparatorChar.ToString())
			&& baseFullPath.StartsWith(fullPath + Path.DirectorySeparatorChar, StringComparison.Ordinal))
			return false;
		return fullPath.StartsWith(baseFullPath, StringComparison.Ordinal);
	}


	private IEnumerator Screenshot()
	{
		yield return new WaitForEndOfFrame();
		Texture2D txt = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		
		txt.ReadPixels(new Rect(100, 0, Screen.width, Screen.height), 0, 0);
		txt.Apply();
		JPGEncoder encoder = new JPGEncoder(txt, 100f);
		
		while (!encoder.isDone) 
		{
			yield return new WaitForSeconds(1f);
		}
		
		string path = Application.persistentDataPath+"/screenshot.jpg";
		
		using (FileStream fs = File.Open (path, FileMode.OpenOrCreate))
		{
			byte[] bytes = encoder.GetBytes();
			fs.Write(bytes, 0, bytes.Length);
		}
	}


	public static void CopyTransform (Transform dest, Transform src)
	{
		dest.position = src.position;
		dest.rotation = src.rotation;
		dest.localScale = src.localScale;
		int i=0;
		while (i < dest.childCount) 
		{
				CopyTransform (dest.GetChild (i), src.GetChild (i));
				++i;
		}
			return;
	}

    public static bool Check2(Vector3 pos, Vector3 dir, float dist, int layers, bool ignoreTriggers)
    {
        if (ignoreTriggers)
        {
            foreach (RaycastHit h in Physics.RaycastAll(pos, dir, dist, layers))
            {
                if (!h.collider.isTrigger)
                {
                    return true;
                }
            }
        }
        else if (Physics.Raycast(pos, dir, dist, layers))
        {
            return true;
        }

        return false;
    }

    public static bool CanSeePawn(PawnBase pawn, Camera camera)
    {
        Vector3 tr = pawn.GetEyePosition();
        GeometryCache.SetCameraInfo(true, camera);
        if (GeometryCache.InCameraScreen(tr, new Vector3(0, 0, 0)))
        {
            Vector3 org = camera.transform.position;
            Vector3 any = tr - org;
            float dist = any.magnitude;
            Vector3 dir = any / dist;
            if (!EngineUtil.Check2(org, dir, dist, LayerMasks.GroundMask, true))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Layers a character is put on by side: the player's own team, or the characters the player
    /// shoots at.
    /// </summary>
    public enum Layer
    {
        SelfTeammate = ELayer.PlayerTransparent,
        Characters = ELayer.Enemy,
    }

    /// <summary>
    /// The layers creatures are on (players, enemies and their hit boxes).
    /// </summary>
    public const int MaskOrCreature = ELayerMask.Player | ELayerMask.Enemy | ELayerMask.HitBox;

    /// <summary>
    /// The layers a thrown projectile hits in a PVP match.
    /// </summary>
    public const uint LAYER_WEAPON_PROJECTILE_HIT = ELayerMask.PVPShootLayers;

    /// <summary>
    /// Real seconds since startup.
    /// </summary>
    public static float GetSystemRealTime()
    {
        return Gameplay.TimeSource.GetTime(true);
    }
}
