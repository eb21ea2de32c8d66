/*
 * Builds and drives a first-person weapon view model. LoadConfig reads animation, body and hand
 * rows from CSV tables, then starts one batch download with OnAllDownloadFinish as the callback.
 * The callback builds the animated body and hand and parents them under the weapon camera root. It
 * finds the camera-location, camera-target and origin child bones, rebinds the hand skin to the
 * body's joints and sets clip speeds. Each frame, Update reapplies the configured camera look and
 * reload speed, and LateUpdate sways the origin bone with camera rotation and copies the camera
 * node's pose onto the weapon camera.
 */
using System.Collections.Generic;
using UnityEngine;
using NetGame.WeaponApp;
using ShareCode.AC;
using WeaponState = NetGame.Weapon.NetWeapon.WeaponState;

namespace NetGame.WeaponApp
{
    /// <summary>
    /// First-person attachment whose scene objects exist only after the asset download callback has
    /// run; most fields used by the per-frame methods are assigned there.
    /// </summary>
    public class WeapAttachment1st : WeapAttachment
    {
        /// <summary>
        /// Shows or hides the body mesh before the base stores the flag. Before the download
        /// finishes the mesh is null and only the flag is stored; OnAllDownloadFinish reassigns
        /// IsVisible so the stored flag reaches the new mesh.
        /// </summary>
        public override bool IsVisible
        {
            set
            {
                if (BodyMesh != null) 
                    EngineUtil.ShowObj(BodyMesh, value);
                base.IsVisible = value;
            }
        }
        
        /// <summary>
        /// weaponCamera is cached in LoadConfig, so before that call only the base flag is stored.
        /// </summary>
        public override bool IsWeapCameraEnable
        {
            set
            {
                if (weaponCamera != null)
                    weaponCamera.enabled = value;

                base.IsWeapCameraEnable = value;
            }
        }

        //control the  appearance
        Camera weaponCamera;
        string weaponOverlayUrl;
        /// <summary>
        /// Applied to the weapon camera in PlayBringUp.
        /// </summary>
        float weaponCamFOV;
        string bodyAssetUrl = null;     //The url of the weapon body
        string handAssetUrl = null;     //The url of the hand
        string animUrl = null;          //The url of the weapon animation
        Renderer bodyPartRenderer;
        /// <summary>
        /// Start time of the bob decay toward idle in CheckBob; set to 2 while moving.
        /// </summary>
        float lerpToIdleTime = 100;
        int weaponScopeState = 0;
        /// <summary>
        /// Clamp, in both directions, on the sway offset computed in LateUpdate.
        /// </summary>
        public float swingAmt = 0.125f;
        /// <summary>
        /// Multiplies the per-frame angle change divided by deltaTime when computing sway.
        /// </summary>
        public float swingSpeed = 0.5f;
        /// <summary>
        /// SmoothDamp time for the tracked camera rotation in LateUpdate.
        /// </summary>
        public float dampSpeed = 0.05f;
        /// <summary>
        /// SmoothDamp time for the origin bone's sway offset.
        /// </summary>
        public float dampSpeedReturn = 0.1f;

        //The mc  of the weapon
        GameObject bodyMesh = null;
        //The hand mesh
        GameObject handMesh;
        GameObject laserObj = null;
        float lastLoadDuration;
        /// <summary>
        /// Null until OnAllDownloadFinish has built the model.
        /// </summary>
        public override GameObject BodyMesh { get { return bodyMesh; } }
        /// <summary>
        /// Direct children of the body mesh found by name; the camera node is placed at camLoc and
        /// aimed at camTarget.
        /// </summary>
        Transform camLoc;
        Transform camTarget;
        /// <summary>
        /// True only when the config column parses to exactly 1; then Update applies weaponCamPos
        /// and weaponCamTargetPos every frame.
        /// </summary>
        bool isCamPosValid = false;
        bool isWeapCamChanged = false;
        /// <summary>
        /// Pose of the camera node that PlayBringUp restores onto the weapon camera.
        /// </summary>
        Vector3 weaponCamNormalPos;
        Quaternion weaponCamNormalRot;
        /// <summary>
        /// Local positions for camLoc and camTarget used by SetWeaponCameraLook.
        /// </summary>
        Vector3 weaponCamPos;
        Vector3 weaponCamTargetPos;
        WeaponCamState weaponCamState;
        //node that adjusts weapon camera position and orientation.
        GameObject weaponCameraNode;

        /// <summary>
        /// Mode last applied to the camera node by UpdateWeaponCamera.
        /// </summary>
        enum WeaponCamState
        {
            Origin,
            Normal,
            Scope,
            Rush,
        };

        // The configure content ///////////////////////////////////////////////
        WeaponPropertyStatic propertyStatic;
        /// <summary>
        /// pos 0 selects AppearanceId1; any other value selects AppearanceId2. URLs gathered here
        /// are downloaded together at the end.
        /// </summary>
        protected override void LoadConfig(WeaponPropertyStatic property, int pos)
        {
            propertyStatic = property;

            List<string> filenames = new List<string>();

            // weapon more config
            CSVTable weaponMoreCfg = CSVTableBundle.Load(CommonSdk.attach_module_64);
            int weapMoreCfgKey = (pos == 0) ? propertyStatic.AppearanceId1 : propertyStatic.AppearanceId2;
            // A missing or unparsable animation key gives 0, so animUrl stays null and none of the
            // animation names below are set.
            int weapAnimKey = CastUtil.ParseInt(weaponMoreCfg[weapMoreCfgKey][CommonSdk.dedi_moon_207], 0);
            if (weapAnimKey > 0)
            {
                CSVTable weapAnimRow = CSVTableBundle.Load(CommonSdk.knot_rose_160);
                animUrl = weapAnimRow[weapAnimKey][CommonSdk.UI_ai_full];
                filenames.Add(animUrl);

                IdleAnim = weapAnimRow[weapAnimKey][CommonSdk.horn_tag_125];
                PreReloadAnim = weapAnimRow[weapAnimKey][CommonSdk.scale_tell_48];
                ReloadAnim = weapAnimRow[weapAnimKey][CommonSdk.blend_far_77];
                PostReloadAnim = weapAnimRow[weapAnimKey][CommonSdk.year_film_17];
                PrepareAnim = weapAnimRow[weapAnimKey][CommonSdk.mind_past_66];
                FireAnim = weapAnimRow[weapAnimKey][CommonSdk.sign_safe_176];
                Fire2Anim = weapAnimRow[weapAnimKey][CommonSdk.curve_total_170];
                Fire3Anim = weapAnimRow[weapAnimKey][CommonSdk.skill_glass_176];
                LoopFireAnim = weapAnimRow[weapAnimKey][CommonSdk.belt_melt_177];
                BringUpAnim = weapAnimRow[weapAnimKey][CommonSdk.peace_turn_156];
                PutDownAnim = weapAnimRow[weapAnimKey][CommonSdk.hope_plain_28];
                PullBoltAnim = weapAnimRow[weapAnimKey][CommonSdk.well_sort_60];

                // Target idle loop length in seconds, defaulting to 4; SetupAnimation stretches
                // the idle clip to it.
                mIdleTime = CastUtil.ParseFloat(weapAnimRow[weapAnimKey][CommonSdk.joy_signal_49], 4.0f);
            }
            // Body URL and camera offsets are read only for a positive appearance key.
            if (weapMoreCfgKey > 0)
            {
                bodyAssetUrl = weaponMoreCfg[weapMoreCfgKey][CommonSdk.sea_earth_39];
                filenames.Add(bodyAssetUrl);

                isCamPosValid = CastUtil.ParseInt(weaponMoreCfg[weapMoreCfgKey][CommonSdk.into_green_44], 0) == 1;
                weaponCamPos = new Vector3(
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.deal_smart_9], 0),
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.blend_sound_80], 0),
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.foot_past_158], 0));

                weaponCamTargetPos = new Vector3(
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.team_oven_75], 0),
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.mean_true_52], 0),
                    CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.weak_scale_6], 0));
            }

            // Read outside the key check above; an unparsable value gives an FOV of 0.
            weaponCamFOV = CastUtil.ParseFloat(weaponMoreCfg[weapMoreCfgKey][CommonSdk.dedi_mean_208], 0);

            // hand mesh
            int armsSkinId = Weapon.Instigator.PropertyStatic.ArmSkinId;
            // An arm skin id of 0 or less means no hand asset is requested.
            if (armsSkinId > 0)
            {
                CSVTable handCfg = CSVTableBundle.Load(CommonSdk.bond_help_43);
                handAssetUrl = handCfg[armsSkinId][CommonSdk.UI_ai_full];
                filenames.Add(handAssetUrl);
            }

            int weapSkinCfgKey = 0;
            if (weapSkinCfgKey > 0)
            {
                weaponOverlayUrl = weaponMoreCfg[weapSkinCfgKey][CommonSdk.sea_earth_39];
                filenames.Add(weaponOverlayUrl);
            }

            // Cached now so IsWeapCameraEnable and PlayBringUp can reach the camera before the
            // download finishes.
            weaponCamera = GameBase.Cameras.CachedWeaponCamera;

            // All gathered URLs load as one batch; OnAllDownloadFinish runs once every one has
            // finished.
            ResKit.ObjCache.StartDownload(filenames.ToArray(),
                new ResKit.OnAllLoadFinish(OnAllDownloadFinish), null,
                ResKit.ObjCache.CacheType.WEAPON, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.WeaponOutward),
                CommonSdk.phase_male_178 != 0);
        }
        // The dynamic resource is OK, constructure the object ////////////////
        public void OnAllDownloadFinish()
        {
            // The callback can arrive after this attachment has gone; construction stops when the
            // object compares equal to null.
            if (this == null)
                return;

            UnityEngine.Object bodyMeshObj = ResKit.ObjCache.GetObj(bodyAssetUrl);
            UnityEngine.Object animationObj = ResKit.ObjCache.GetObj(animUrl);
            // Body and animation are both required; the hand is optional.
            if (bodyMeshObj == null || animationObj == null)
            {
                bodyMeshObj = null;
                animationObj = null;
                return;
            }

            //Create the default anim_root and mc.
            GameObject rawBodyMesh = bodyMeshObj as GameObject;
            // The created animation root becomes bodyMesh, so later transform work applies to it
            // and not to the raw asset.
            AnimComponent = EngineUtil.CreateAnimAndMesh(null, animationObj, rawBodyMesh, Weapon);
            // CorrectSlowAnimation keeps this scale equal to the game time scale.
            animTimeScale = AnimComponent.gameObject.AddComponent<GameBase.AnimationTimeScale>();
            animTimeScale.TimeScale = 1;

            bodyMesh = AnimComponent.gameObject;

            // Setting the name
            name += "_" + AnimComponent.gameObject.name;

            //Get the join
            Transform[] joints = bodyMesh.GetComponentsInChildren<Transform>();
            Transform parentNode;

            parentNode = Camera.main.transform;
                
            MuzzleFlashBone = EngineUtil.FindTransformByName(joints, CommonSdk.desk_golf_192);

            UnityEngine.Object objHand = ResKit.ObjCache.GetObj(handAssetUrl);
            if (objHand != null)
            {
                handMesh = (GameObject)UnityEngine.Object.Instantiate(objHand);
            }

            // Setting transform.parent keeps the world pose, so this identity reset fixes the
            // starting pose under the main camera.
            bodyMesh.transform.position = Vector3.zero;
            bodyMesh.transform.rotation = Quaternion.identity;
            bodyMesh.transform.localScale = Vector3.one;
            bodyMesh.transform.parent = Camera.main.transform;

            if (handMesh != null)
            {
                handMesh.transform.parent = bodyMesh.transform;
            }

            {
                // Copies the raw asset's world pose onto the built body; the hand, already a
                // child, moves with it.
                bodyMesh.transform.position = rawBodyMesh.transform.position;
                bodyMesh.transform.rotation = rawBodyMesh.transform.rotation;
                bodyMesh.transform.localScale = rawBodyMesh.transform.localScale;
            }
            EngineUtil.ChangeLayer(bodyMesh, CommonSdk.view_model_166);

            // It's OK to get the weapon camera now
            Transform weaponCameraTransform = GameBase.Cameras.CachedWeaponCameraRootTransform;

            // create weapon camera node
            weaponCameraNode = new GameObject(CommonSdk.path_chart_170);
            // Supplies the edit flag and the bob weights, amplitudes and damping.
            cameraRevert = GameBase.Cameras.CachedWeaponCamera.GetComponent<GameBase.WeaponCameraRevert>();
            weaponCameraNode.transform.parent = bodyMesh.transform;

            // get camera location and target
            for (int i = 0; i < bodyMesh.transform.childCount; i++)
            {
                Transform child = bodyMesh.transform.GetChild(i);
                if (child.name == CommonSdk.high_moon_206 || child.name == CommonSdk.mean_attic_66)
                {
                    camLoc = child;
                }
                else if (child.name == CommonSdk.back_film_1 || child.name == CommonSdk.news_past_161)
                {
                    camTarget = child;
                }
                else if (child.name == CommonSdk.blend_signal_77)
                {
                    originBone = child;
                }
            }
            // Without both bones the node keeps the pose it was created with.
            if (camLoc != null && camTarget != null)
            {
                weaponCameraNode.transform.position = camLoc.position;
                weaponCameraNode.transform.LookAt(camTarget);
            }
            weaponCamNormalPos = weaponCameraNode.transform.position;
            weaponCamNormalRot = weaponCameraNode.transform.rotation;
            // Local baseline reused by CheckBob and recomputed by SetWeaponCameraLook.
            basicCamPos = weaponCameraNode.transform.localPosition;
            // Moves the body to the weapon camera root and aims it along the root's forward axis.
            bodyMesh.transform.position = weaponCameraTransform.position;
            bodyMesh.transform.parent = weaponCameraTransform;
            bodyMesh.transform.LookAt(bodyMesh.transform.position + weaponCameraTransform.forward);

            // match body mesh with weapon camera
            Vector3 diff = weaponCameraTransform.position - weaponCameraNode.transform.position;
            bodyMesh.transform.position = bodyMesh.transform.position + diff;
            // Requires a direct child matching the origin bone name; this rest position is the
            // base for the sway offset.
            originBonePos = originBone.localPosition;

            // arm rigging
            if (handMesh != null)
            {
                //Rebuild the skin.Because the use on the skin more will cause the mesh move the mc
                List<Transform> tempBones = new List<Transform>();
                SkinnedMeshRenderer skinnedMeshRendererOut = handMesh.GetComponentInChildren<SkinnedMeshRenderer>();
                //remap the bone,the transform order more will error
                Transform editorHandTransform;
                // Keeps the original bone order, since skin weights index bones by array position;
                // a name not found is logged and stored as null to keep positions aligned.
                foreach (Transform transform in skinnedMeshRendererOut.bones)
                {
                    editorHandTransform = EngineUtil.FindTransformByName(joints, transform.name);
                    if (editorHandTransform == null)
                    {
                        Debug.LogError(CommonSdk.yellow_fire_12);
                    }
                    tempBones.Add(editorHandTransform);
                }
                skinnedMeshRendererOut.bones = tempBones.ToArray();
                // The root bone is remapped by name the same way.
                skinnedMeshRendererOut.rootBone = EngineUtil.FindTransformByName(joints, skinnedMeshRendererOut.rootBone.name);
                if (skinnedMeshRendererOut.sharedMesh != null)
                {
                    skinnedMeshRendererOut.sharedMesh.RecalculateBounds();
                }

            }

            // skin
            if (weaponOverlayUrl != null)
            {
                if (ResKit.ObjCache.GetObj(weaponOverlayUrl) != null)
                {
                    UnityEngine.Object weaponTex = ResKit.ObjCache.GetObj(weaponOverlayUrl);

                    // Uses the first direct child that has a SkinnedMeshRenderer.
                    for (int i = 0; i < bodyMesh.transform.childCount; i++)
                    {
                        bodyPartRenderer = bodyMesh.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                        if (bodyPartRenderer != null)
                            break;
                    }

                    Shader weaponShader = Shader.Find(CommonSdk.next_scack_194);

                    Material mat = weaponTex as Material;
                    if (mat != null)
                    {
                        if (weaponShader != null)
                        {
                            if (bodyPartRenderer != null)
                            {
                                // Reading renderer.material gives this renderer its own material
                                // instance, so the shader change does not touch the shared asset.
                                Material rendererMat = bodyPartRenderer.material;
                                rendererMat.shader = weaponShader;
                                rendererMat.SetTexture(CommonSdk.approach_sack_7, mat.mainTexture);
                                // Packs the overlay's texture scale and offset as (scaleX, scaleY,
                                // offsetX, offsetY).
                                rendererMat.SetVector(CommonSdk.art_weak_7, new Vector4(mat.mainTextureScale.x, mat.mainTextureScale.y, mat.mainTextureOffset.x, mat.mainTextureOffset.y));
                            }
                        }
                    }
                }
            }

            bodyMesh.AddComponent<AudioSource>();
            AudioVolumeController volCtrl = bodyMesh.AddComponent<AudioVolumeController>();
            volCtrl.enabled = CommonSdk.school_gear_161 != 0;

            // Reuses a handler already on the model, otherwise adds one.
            AnimEventHandler = bodyMesh.GetComponent<AnimEventHandler>();
            if (AnimEventHandler == null)
                AnimEventHandler = bodyMesh.AddComponent<AnimEventHandler>();

            if (AnimEventHandler != null)
            {
                AnimEventHandler.OwnerType = AnimEventHandler.HandlerOwnerType.WEAPON_ATTACHMENT_3RD;
                AnimEventHandler.FirstView = CommonSdk.when_war_133 != 0;
                AnimEventHandler.SetWeaponInfo(propertyStatic.WeaponBaseId.ItemTypeId, CommonSdk.effect_free_105);
            }

            downKey = CommonSdk.space_paint_173;
            // Reapplies the stored visibility now that the body mesh exists.
            IsVisible = IsVisible;
            SetupAnimation(AnimComponent);

            EffectDatabase.GetWeaponEffect(propertyStatic.WeaponBaseId.ItemTypeId, (EffectType)(byte)CommonSdk.adjust_tone_178, (TextureType)CommonSdk.space_eat_118);
        }

        /// <summary>
        /// The body mesh is parented under the weapon camera root rather than under this object, so
        /// it is detached and destroyed here explicitly.
        /// </summary>
        public void OnDestroy()
        {
            if (bodyMesh != null)
            {
                bodyMesh.transform.parent = null;
                UnityEngine.Object.DestroyImmediate(bodyMesh);
                bodyMesh = null;
            }
        }

        /// <summary>
        /// Fire clips play once; bring-up, put-down, reload, fire, idle and prepare clips get speed
        /// = clip length / target duration, so a 1.2 s bring-up clip with BringupTime 0.6 plays at
        /// speed 2. A zero or negative target leaves that clip's speed untouched.
        /// </summary>
        void SetupAnimation(Animation animComp)
        {
            if (animComp != null)
            {
                if (!string.IsNullOrEmpty(FireAnim))
                {
                    if (animComp[FireAnim] != null)
                    {
                        animComp[FireAnim].wrapMode = WrapMode.Once;
                    }
                }

                if (!string.IsNullOrEmpty(Fire2Anim))
                {
                    if (animComp[Fire2Anim] != null)
                    {
                        animComp[Fire2Anim].wrapMode = WrapMode.Once;
                    }
                }

                if (!string.IsNullOrEmpty(Fire3Anim))
                {
                    if (animComp[Fire3Anim] != null)
                    {
                        animComp[Fire3Anim].wrapMode = WrapMode.Once;
                    }
                }

                if (!string.IsNullOrEmpty(LoopFireAnim))
                {
                    if (animComp[LoopFireAnim] != null)
                    {
                        animComp[LoopFireAnim].wrapMode = WrapMode.Once;
                    }
                }

                if (BringUpAnim != string.Empty)
                {
                    if (propertyStatic.BringupTime > 0)
                    {
                        if (animComp[BringUpAnim] != null)
                        {
                            animComp.SetSpeed(BringUpAnim, animComp[BringUpAnim].length / propertyStatic.BringupTime);
                        }
                    }
                }

                if (PutDownAnim != string.Empty)
                {
                    if (propertyStatic.PutDownTime > 0)
                    {
                        if (animComp[PutDownAnim] != null)
                        {
                            animComp.SetSpeed(PutDownAnim, animComp[PutDownAnim].length / propertyStatic.PutDownTime);
                        }
                    }
                }
                
                float loadDuration = Weapon.GetLoadDuration();
                if (ReloadAnim != string.Empty)
                {
                    if (loadDuration > 0f)
                    {
                        if (animComp[ReloadAnim] != null)
                        {
                            animComp[ReloadAnim].wrapMode = WrapMode.Once;
                            animComp.SetSpeed(ReloadAnim, animComp[ReloadAnim].length / loadDuration);
                        }
                    }
                }
                // Stored even when no speed was applied, so Update reacts only to later changes in
                // load duration.
                lastLoadDuration = loadDuration;

                if (IsFireAnimSpeedMatchShootSpeed)
                {
                    if (!string.IsNullOrEmpty(FireAnim))
                    {
                        if (animComp[FireAnim] != null)
                        {
                            // FireRate serves as the target duration: a 0.3 s clip with FireRate
                            // 0.1 plays at speed 3.
                            animComp.SetSpeed(FireAnim, animComp[FireAnim].length / Weapon.MainFireMode.FireRate);
                        }
                    }

                    if (!string.IsNullOrEmpty(LoopFireAnim))
                    {
                        if (animComp[LoopFireAnim] != null)
                        {
                            animComp.SetSpeed(LoopFireAnim, animComp[LoopFireAnim].length / Weapon.MainFireMode.FireRate);
                        }
                    }
                }

                // Applied without a name check, so the idle clip must exist in the component; a 2
                // s clip with the default idle time 4 plays at speed 0.5.
                animComp.SetSpeed(IdleAnim, animComp[IdleAnim].length / mIdleTime);
                animComp[IdleAnim].wrapMode = WrapMode.Loop;

                // update effect delay time
                float effDelayTime = propertyStatic.EffectDelayTime;
                if (effDelayTime > 0) // only change "PrepareAnim" when properly configured
                {
                    if (PrepareAnim != string.Empty)
                    {
                        if (animComp[PrepareAnim] != null)
                        {
                            animComp.SetSpeed(PrepareAnim, animComp[PrepareAnim].length / effDelayTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Temporarily moves camLoc and camTarget to the given local positions, aims the node using
        /// the weapon camera root's up axis, records the new basicCamPos, then restores both bones
        /// so the rig itself is unchanged. camTarget must exist whenever camLoc does.
        /// </summary>
        void SetWeaponCameraLook(Vector3 pos, Vector3 targetPos)
        {
            if (camLoc == null)
                return;

            Vector3 savPos = camLoc.localPosition;
            Vector3 savTarget = camTarget.localPosition;
            camLoc.localPosition = pos;
            camTarget.localPosition = targetPos;
            weaponCameraNode.transform.position = camLoc.position;
            weaponCameraNode.transform.LookAt(camTarget, GameBase.Cameras.CachedWeaponCameraRootTransform.up);
            isWeapCamChanged = CommonSdk.forth_soft_161 != 0;
            basicCamPos = weaponCameraNode.transform.localPosition;
            camLoc.localPosition = savPos;
            camTarget.localPosition = savTarget;
        }

        /// <summary>
        /// While the camera is being edited, the node follows the rig bones directly; otherwise a
        /// configured override is applied. With neither, the node keeps its pose.
        /// </summary>
        void UpdateWeaponCamera()
        {
            if (weaponCameraNode == null)
                return;

            if (camLoc == null)
                return;

            if (cameraRevert != null && cameraRevert.isEditWeaponCamera)
            {
                weaponCameraNode.transform.position = camLoc.position;
                weaponCameraNode.transform.LookAt(camTarget);
                basicCamPos = weaponCameraNode.transform.localPosition;
                weaponCamState = WeaponCamState.Origin;
            }
            else if (isCamPosValid)
            {
                // revert weapon camera
                SetWeaponCameraLook(weaponCamPos, weaponCamTargetPos);
                weaponCamState = WeaponCamState.Normal;
                // Refreshes the pose PlayBringUp restores so it matches the latest override.
                weaponCamNormalPos = weaponCameraNode.transform.position;
                weaponCamNormalRot = weaponCameraNode.transform.rotation;
            }
        }

        /// <summary>
        /// Per-frame work is skipped while the weapon state is Zoom or TacticalSprint. In those
        /// states the camera, reload speed and slow-animation correction are left as they are.
        /// </summary>
        public void Update()
        {
            if (this.Weapon.State == WeaponState.Zoom || this.Weapon.State == WeaponState.TacticalSprint)
                return;

            UpdateWeaponCamera();

            // reload speed config
            {
                if (AnimComponent != null)
                {
                    float curDurr = Weapon.GetLoadDuration();
                    // Speed is recomputed only when the duration changes: 2.0 becoming 1.5 with a
                    // 3 s clip sets speed 2.
                    if (lastLoadDuration != curDurr)
                    {
                        lastLoadDuration = curDurr;
                        if (ReloadAnim != string.Empty)
                        {
                            if (curDurr > 0f)
                            {
                                if (AnimComponent[ReloadAnim] != null)
                                {
                                    AnimComponent.SetSpeed(ReloadAnim, AnimComponent[ReloadAnim].length / curDurr);
                                }
                            }
                        }
                    }
                }
            }
            CorrectSlowAnimation();
        }

        /// <summary>
        /// Keeps the weapon's animation time scale in step with the game's time scale.
        /// </summary>
        void CorrectSlowAnimation()
        {
            if (animTimeScale != null)
                animTimeScale.TimeScale = Gameplay.TimeSource.TimeScale;
        }

        /// <summary>
        /// Speed is normalized by the two speed weights; below 1 the bob decays to zero over 0.3 s
        /// from lerpToIdleTime. Otherwise x and z follow sine waves with z at twice x's frequency.
        /// With weights 2 and 3 and a bob speed of 5 the normalized speed is 1, which takes the
        /// moving branch.
        /// </summary>
        void CheckBob()
        {
            float weightSum = cameraRevert.speedBobWeightConst + cameraRevert.speedBobWeightScale;
            float speedNormalized = Weapon.Instigator.GetWeaponBobSpeed() / weightSum;
            // The bob is rebuilt each call on top of the baseline, so offsets never accumulate.
            weaponCameraNode.transform.localPosition = basicCamPos;
            if (speedNormalized < 1f)
            {
                if (lerpToIdleTime < 1.0f)
                    lerpToIdleTime = Time.timeSinceLevelLoad;
                walkBob = Vector3.Lerp(walkBob, Vector3.zero, Mathf.Clamp01((Time.timeSinceLevelLoad - lerpToIdleTime) / 0.3f));
            }
            else
            {
                lerpToIdleTime = 2.0f;
                int layer = CommonSdk.guess_vote_198;
                float ampWeightSum = cameraRevert.ampBobWeightConst + cameraRevert.ampBobWeightScale;
                float ampNormalized = cameraRevert.bobAmp[layer] / ampWeightSum;
                // Phase advances faster with speed: 4 at normalized 1 adds 7 per second of delta,
                // doubled when the constant is nonzero.
                bobTime += GameTime.delta * (CommonSdk.public_mark_151 != 0 ? 2f : 1f) * (4f + 3f * speedNormalized);
                walkBob.x = ampNormalized * speedNormalized * Mathf.Sin(5f * bobTime);
                // With delta 0.02 the decay factor is 1 - 0.1 = 0.9; when the constant is zero the
                // factor is 1 and appliedBob is kept.
                appliedBob = appliedBob * (1.0f - Mathf.Min(1.0f, 5.0f * (CommonSdk.even_nest_90 != 0 ? Time.smoothDeltaTime : 0)));
                walkBob.z = appliedBob + 1f * ampNormalized * speedNormalized * Mathf.Sin(10f * bobTime);

                // Damping scales the lateral bob fully but the forward bob only half-weighted:
                // damping 0.5 scales z by 0.75.
                float damping = cameraRevert.bobDamp[layer];
                walkBob.x = damping * walkBob.x;
                walkBob.z = (0.5f + 0.5f * damping) * walkBob.z;
            }

            // Adds a fixed 0.025 upward lift besides the bob.
            weaponCameraNode.transform.localPosition += new Vector3(walkBob.x, 0.025f, walkBob.z);
        }

        /// <summary>
        /// Adds the parent's local position and local Euler angles to the given pose and writes the
        /// sums as world values.
        /// </summary>
        void SetWeaponCameraTransform(Vector3 pos, Vector3 eulerAngles)
        {
            Vector3 finalRot = weaponCamera.transform.parent.localEulerAngles + eulerAngles;
            weaponCamera.transform.position = weaponCamera.transform.parent.localPosition + pos;
            weaponCamera.transform.eulerAngles = finalRot;
        }

        /// <summary>
        /// Sway: the angle change from the smoothed rotation to the camera root's current rotation,
        /// divided by deltaTime and scaled by swingSpeed, is clamped to swingAmt and becomes the
        /// next offset target. A 2 degree yaw change at swingSpeed 0.5 and delta 0.02 gives 50,
        /// clamped to 0.125.
        /// </summary>
        public void LateUpdate()
        {
            if (this.Weapon == null)
                return;

            // if invisible, don't know what will happen if bring up a weapon 
            // and quick change to the other during firing
            if (!IsVisible)
                return;

            if (weaponCameraNode == null)
                return;

            Transform cameraRootTransform = GameBase.Cameras.CachedCameraRootTransform;

            float deltaTime = GameTime.smoothDelta;
            // On the first frame only the direction is recorded and no sway is applied.
            if (lastDirection == null)
            {
                lastDirection = cameraRootTransform.forward;
            }
            else if (lastDirection != cameraRootTransform.forward && deltaTime > 0)
            {
                targetRotation.x = cameraRootTransform.eulerAngles.x;
                targetRotation.y = cameraRootTransform.eulerAngles.y;

                float yawVelocity = Mathf.DeltaAngle(targetRotation2.y, targetRotation.y) * (swingSpeed / deltaTime);
                yawVelocity = Mathf.Clamp(yawVelocity, -swingAmt, swingAmt);

                // Pitch change is negated, so vertical look moves the bone the opposite way to
                // yaw's sign.
                float pitchVelocity = Mathf.DeltaAngle(targetRotation2.x, targetRotation.x) * -(swingSpeed / deltaTime);
                pitchVelocity = Mathf.Clamp(pitchVelocity, -swingAmt, swingAmt);

                // Velocities start at zero each frame, so each SmoothDamp step starts from rest.
                float yVelocity = 0f;
                float xVelocity = 0f;
                float xSwayVelocity = 0f;
                float ySwayVelocity = 0f;

                targetRotation2.x = Mathf.SmoothDampAngle(targetRotation2.x, targetRotation.x, ref xVelocity, dampSpeed, Mathf.Infinity, deltaTime);
                targetRotation2.y = Mathf.SmoothDampAngle(targetRotation2.y, targetRotation.y, ref yVelocity, dampSpeed, Mathf.Infinity, deltaTime);

                // The offset eases toward last frame's target before the new target is stored
                // below, so it trails input by one frame.
                newPosX = Mathf.SmoothDamp(newPosX, nextPosX, ref xSwayVelocity, dampSpeedReturn, Mathf.Infinity, deltaTime);
                newPosY = Mathf.SmoothDamp(newPosY, nextPosY, ref ySwayVelocity, dampSpeedReturn, Mathf.Infinity, deltaTime);

                nextPosX = yawVelocity;
                nextPosY = pitchVelocity;

                // The smoothed offset is subtracted from the origin bone's rest position.
                originBone.localPosition = originBonePos - new Vector3(newPosX, newPosY, 0f);
            }

            // Runs every visible frame, so the weapon camera follows the camera node even without
            // rotation.
            SetWeaponCameraTransform(weaponCameraNode.transform.position, weaponCameraNode.transform.eulerAngles);
        }

        /// <summary>
        /// Applies the configured FOV and resets the weapon camera to the node's normal pose before
        /// the base bring-up runs.
        /// </summary>
        public override void PlayBringUp()
        {
            if (weaponCamera != null)
            {
                // set weapon camera FOV
                weaponCamera.fieldOfView = weaponCamFOV;

                // reset weapon camera transform
                SetWeaponCameraTransform(weaponCamNormalPos, weaponCamNormalRot.eulerAngles);
            }

            base.PlayBringUp();
        }

        float mIdleTime;
        bool isPawnIdle = false;
        float bobTime;
        float appliedBob = 0.0f;
        /// <summary>
        /// Local camera-node position that CheckBob adds its bob to.
        /// </summary>
        Vector3 basicCamPos;
        Vector3 walkBob = Vector3.zero;
        GameBase.WeaponCameraRevert cameraRevert;
        long downKey = 0;

        //For view module anim
        Vector3? lastDirection = null;
        /// <summary>
        /// targetRotation holds the camera root's current pitch and yaw; targetRotation2 holds
        /// their smoothed values.
        /// </summary>
        Vector3 targetRotation;
        Vector3 targetRotation2;
        /// <summary>
        /// nextPos is the clamped sway target; newPos is the smoothed offset applied to the origin
        /// bone.
        /// </summary>
        float nextPosX, nextPosY;
        float newPosX, newPosY;
        Vector3 originBonePos;
        Transform originBone;
        GameBase.AnimationTimeScale animTimeScale;
    }
}
