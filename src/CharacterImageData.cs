/*
 * Works out which character image, skin, weapons and animation set the image view should show,
 * using the equipped items and several CSV tables, then downloads those assets through
 * ResKit.ObjCache and assembles the figure under the view's OriginalRoot. ShowCharModel or
 * ShowModel call LoadCharMeshData, which reads shape and skin rows only when the image id changed.
 * GetWeaponInfo then picks the main weapon, the deputy weapon or none, and LoadWeaponAnimMeshData
 * fills WeaponInfoDic and the action lists through LoadWeaponMesh and LoadWeaponAnim. Each path
 * goes into UrlList through SetURLPath, and a non-empty list starts one download whose callback,
 * OnAllDownloadFinish, builds the body, rebinds the skin's bones, adds the animation and attaches
 * the weapons to hand nodes. The id fields remember what was last loaded, so repeated calls skip
 * unchanged parts, and flags on MainCharImageBhvr are shared with the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UISystem;
using Gameplay;

/// <summary>
/// 人物形象数据类，是人物形象图片的数据，详见CSV/charImage.csv 
/// </summary>
public class CharacterImageData : ObNPMemberBase
{
    /// <summary>
    /// Cached table from CSVString.table_item_weapon. LoadWeaponMesh loads it the first time a
    /// non-zero weapon id arrives, SetWeaponInfo reads prefab paths and transform columns from it
    /// by weapon id, and Init does not clear it.
    /// </summary>
    private CSVTable mCharShapCSVFile;          //外形配置表
    /// <summary>
    /// Cached charImageAnimationSource table, loaded lazily by LoadWeaponAnim and kept across Init;
    /// its rows are keyed by BodyShapeID * 1000 + ImageAnimKey.
    /// </summary>
    private CSVTable mCharAnimCSVFile;          //动作配置表
    /// <summary>
    /// 目前展示形象的ID
    /// </summary>
    private uint mCurrentImageId = 0;
    /// <summary>
    /// 当前使用的武器ID，为了判定武器的改变类型
    /// </summary>
    public uint CurrentWeaponTid = 0;
    /// <summary>
    /// Type id of the deputy weapon last seen by LoadWeaponAnimMeshData while the main weapon id
    /// stayed the same; a change raises the view's IsShown flag. Init leaves it unchanged.
    /// </summary>
    public uint mCurDeputyWeaponTid = 0;

    /// <summary>
    /// 目前展示形象的ID
    /// </summary>
    public uint CurrentImageTid
    {
        get { return mCurrentImageId; }
        // Only Init and OnAllDownloadFinish set this, so while a download is pending
        // LoadCharMeshData still sees the old id and rereads the shape and skin rows on each call.
        set
        {
            mCurrentImageId = value;
        }
    }

    /// <summary>
    /// Display data per hand; a key that is present means that hand gets a weapon when the download
    /// finishes. LoadWeaponMesh adds or removes entries and OnAllDownloadFinish reads them.
    /// </summary>
    public Dictionary<HandType, HandConfigInfo> WeaponInfoDic = new Dictionary<HandType, HandConfigInfo>();
    /// <summary>
    /// Asset paths for the pending download, cleared at the start of each LoadCharMeshData and
    /// filled only through SetURLPath. If it stays empty, no download starts and
    /// OnAllDownloadFinish is not called.
    /// </summary>
    public List<string> UrlList = new List<string>();

    /// <summary>
    /// 人物形象图中武器动作 AnimKey
    /// </summary>
    public int ImageAnimKey = 0;
    /// <summary>
    /// 人物形象图中武器动作 BodyShapeID
    /// </summary>
    public int BodyShapeID = 0;
    /// <summary>
    /// OneHand shares value 0 with Left, so it addresses the same WeaponInfoDic entry.
    /// </summary>
    public enum HandType
    {
        Left,
        Right,
        OneHand = Left
    }
    /// <summary>
    /// 存储在显示区域中武器的 id，URL, 位置，旋转，缩放，类型（左右）
    /// </summary>
    public class HandConfigInfo
    {
        /// <summary>
        /// Row id in the weapon table from which the URL and transform values were read.
        /// </summary>
        public int WeaponId;
        public string WeaponURL = string.Empty;
        public Vector3 WeaponPosition;
        public Vector3 WeaponRotation;
        public Vector3 WeaponScale;

        /// <summary>
        /// Stores the values as given; the caller then passes WeaponURL through SetURLPath so the
        /// prefab is queued for download.
        /// </summary>
        public HandConfigInfo(int id, string url, Vector3 pos, Vector3 rot, Vector3 sca)
        {
            WeaponId = id;
            WeaponURL = url;
            WeaponPosition = pos;
            WeaponRotation = rot;
            WeaponScale = sca;
        }
    }

    /// <summary>
    /// 呼吸动作
    /// </summary>
    public string BreathAnim
    {
        // The six action names are set only by LoadWeaponAnim, from the charImageAnimationSource
        // row for the current shape and weapon.
        get;
        private set;
    }
    /// <summary>
    /// 换弹动作
    /// </summary>
    public string ReloadAnim
    {
        get;
        private set;
    }
    /// <summary>
    /// 射击动作 
    /// </summary>
    public string ShootAnim
    {
        get;
        private set;
    }
    /// <summary>
    /// UI交互状态1 
    /// </summary>
    public string UIRest1Anim
    {
        get;
        private set;
    }
    /// <summary>
    /// UI交互状态2
    /// </summary>
    public string UIRest2Anim
    {
        get;
        private set;
    }
    /// <summary>
    /// UI交互状态3
    /// </summary>
    public string UIRest3Anim
    {
        get;
        private set;
    }
    /// <summary>
    /// 动作类型
    /// </summary>
    public enum AnimList
    {
        /// <summary>
        /// 显示 武器窗口 和 集装箱3D窗口 播放动作
        /// </summary>
        ShowWinList,
        /// <summary>
        /// 显示主角形象窗口 播放动作
        /// </summary>
        BringWeaponList,
        /// <summary>
        /// 人物形象窗口 播放动作
        /// </summary>
        RanAnimList
    }
    /// <summary>
    /// 动作列表
    /// </summary>
    public Dictionary<AnimList, List<string>> AnimListDic = new Dictionary<AnimList, List<string>>();

    /// <summary>
    /// 角色图片形象数据
    /// </summary>
    public void Init()
    {
        // ConstInt.MaxID works as "nothing loaded": the next LoadCharMeshData treats the image,
        // shape and weapon ids as changed unless a real id equals it.
        mCurrentImageId = ConstInt.MaxID;
        CurrentImageTid = ConstInt.MaxID;
        CurrentWeaponTid = ConstInt.MaxID;
        mScale = Vector3.one;
        mAnimNamePath = new string[3] { string.Empty, string.Empty, string.Empty };
        mCharPath = string.Empty;
        CharBodyURL = string.Empty;
        CharSkinURL = string.Empty;
        AnimResURL = string.Empty;
        ImageAnimKey = ConstInt.MaxID;
        BodyShapeID = ConstInt.MaxID;
        // Only references are reset; Init destroys no scene objects built earlier.
        CharBody = null;
        CharSkin = null;
        AnimRes = null;
        LeftWeaponModel = null;
        RightWeaponModel = null;
        mBodyShape = null;
        mBodySkin = null;
        mAnimation = null;
        mRightHandNode = null;
        mLeftHandNode = null;
        RightWeaponShape = null;
        LeftWeaponShape = null;
        WeaponInfoDic.Clear();
        UrlList.Clear();
        AnimListDic.Clear();
    }
    /// <summary>
    /// 加载状态
    /// </summary>
    public string CharBodyURL = string.Empty;
    public string CharSkinURL = string.Empty;
    public string AnimResURL = string.Empty;
    /// <summary>
    /// Assets fetched from ResKit.ObjCache in OnAllDownloadFinish; CharBody, CharSkin and AnimRes
    /// are nulled together when any of them is missing.
    /// </summary>
    public UnityEngine.Object CharBody;
    public UnityEngine.Object CharSkin;
    public UnityEngine.Object AnimRes;
    public UnityEngine.Object LeftWeaponModel;
    public UnityEngine.Object RightWeaponModel;

    /// <summary>
    /// 目标位置
    /// </summary>
    public GameObject mBodyShape;
    /// <summary>
    /// Skin instance under OriginalRoot, replaced only when the image id changes; the previous one
    /// is destroyed first.
    /// </summary>
    public GameObject mBodySkin;
    public Animation mAnimation;
    /// <summary>
    /// Bones found by name in the animated body: mRightHandNode uses mAnimNamePath[0]
    /// (leftHandName) and mLeftHandNode uses mAnimNamePath[1] (rightHandName).
    /// </summary>
    private Transform mRightHandNode;
    private Transform mLeftHandNode;
    /// <summary>
    /// Weapon instances attached to the hand nodes; each one is destroyed before its replacement is
    /// created, or when its hand has no model.
    /// </summary>
    private GameObject RightWeaponShape;
    private GameObject LeftWeaponShape;

    /// <summary>
    /// Body的初始放大尺度
    /// </summary>
    private Vector3 mScale = Vector3.one;
    /// <summary>
    /// 动作路径名
    /// </summary>
    private string[] mAnimNamePath = new string[3] { string.Empty, string.Empty, string.Empty };
    private string mCharPath = string.Empty;

    /// <summary>
    /// Image item of the latest LoadCharMeshData; OnAllDownloadFinish compares its TypeID with
    /// CurrentImageTid to decide whether to rebuild the skin.
    /// </summary>
    public EquipItem ImageItem;

    /// <summary>
    /// 展示模型
    /// </summary>
    public void ShowCharModel()
    {
        if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().isActive == false)
        {
            BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().ShowWindow();
        }
        // Passing null makes LoadCharMeshData use the item equipped in the image slot.
        LoadCharMeshData(null);
    }
    /// <summary>
    /// 显示具体模型(为了容器显示的3d图片)
    /// </summary>
    /// <param name="item"></param>
    public void ShowModel(EquipItem item)
    {
        // A non-null item overrides the equipped image item, and the window is not opened here.
        LoadCharMeshData(item);
    }
    public void LoadCharMeshData(EquipItem item = null)
    {
        // Clearing first means the download holds only the paths queued by this call.
        UrlList.Clear();
        EquipItem itemdata = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_IMAGE);
        if (item != null)
        {
            itemdata = item;
        }
        ImageItem = itemdata;
        if (itemdata != null)
        {
            uint id = itemdata.TypeID;
            // Shape and skin rows are read only when the image type id differs from the last one
            // assembled. Otherwise their URLs are not queued, yet OnAllDownloadFinish still
            // fetches CharBodyURL and CharSkinURL from the cache.
            if (CurrentImageTid != id)
            {
                // shapeTid keys the charImage row. For example, shapeTid 7 reads scale, bone names
                // and prefabPath from row 7 and sets BodyShapeID to 7.
                int ImageID = (int)CSVData.CharImageCsv.Instance.GetCharImageData(id).shapeTid;
                // The animation row depends on the body shape, so a new shape reloads the weapon data.
                if (BodyShapeID != ImageID)
                {
                    CurrentWeaponTid = ConstInt.MaxID;
                }
                BodyShapeID = ImageID;
                CSVTable charShapeCsv = CSVTableBundle.Load("charImage");
                // Missing or unparsable scale columns fall back to 1, which leaves that axis
                // unscaled; the body gets this scale in OnAllDownloadFinish.
                mScale.x = CastUtil.ParseFloat(charShapeCsv[ImageID]["scaleX"],1f);
                mScale.y = CastUtil.ParseFloat(charShapeCsv[ImageID]["scaleY"],1f);
                mScale.z = CastUtil.ParseFloat(charShapeCsv[ImageID]["scaleZ"],1f);
                mCharPath = charShapeCsv[ImageID]["bodyName"];
                // Indices 0 and 1 hold the hand bone names looked up after the animation is
                // created; index 2 holds rootName.
                mAnimNamePath[0] = charShapeCsv[ImageID]["leftHandName"];
                mAnimNamePath[1] = charShapeCsv[ImageID]["rightHandName"];
                mAnimNamePath[2] = charShapeCsv[ImageID]["rootName"];
                string PreloadURL = charShapeCsv[ImageID]["prefabPath"];
                SetURLPath(ref CharBodyURL, ref PreloadURL);
                // skinTid keys a row of the separate charSkin table, whose prefabPath becomes
                // CharSkinURL.
                int SkinID = (int)CSVData.CharImageCsv.Instance.GetCharImageData(id).skinTid;
                CSVTable skinCSv = CSVTableBundle.Load("charSkin");
                string SkinPreloadURL = skinCSv[SkinID]["prefabPath"];
                SetURLPath(ref CharSkinURL, ref SkinPreloadURL);
            }
            // Runs on each call, whether or not the image id changed, so a weapon change alone can
            // queue new paths.
            GetWeaponInfo();
            // Nothing downloads when no path was queued, for example when the image and weapon ids
            // both match what was last loaded.
            if (UrlList.Count > 0)
            {
                // OnAllDownloadFinish is the callback once the listed paths are fetched from the
                // character resource group.
                ResKit.ObjCache.StartDownload(UrlList.ToArray(), OnAllDownloadFinish, null, ResKit.ObjCache.CacheType.Normal, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Character), false);
            }
        }
        else
        {
            // Without an image item, the loaded assets are dropped and nothing downloads; objects
            // already built stay in the scene.
            CharBody = null;
            CharSkin = null;
            AnimRes = null;
            Debug.LogError("itemdata is null!");
        }
    }

    /// <summary>
    /// 展示武器形象
    /// </summary>
    public void GetWeaponInfo()
    {
        //优先展示装备武器
        EquipItem MainWeaponItemData = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_WEAPON);
        // The main weapon comes first, then the deputy weapon, then id 0 for an unarmed character.
        if (MainWeaponItemData != null)
        {
            LoadWeaponAnimMeshData(MainWeaponItemData.TypeID);
        }
        else
        {
            //其次展示备用武器
            EquipItem DeputyItemData = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON);
            if (DeputyItemData != null)
            {
                LoadWeaponAnimMeshData(DeputyItemData.TypeID);
            }
            else
            {
                //无武器角色
                LoadWeaponAnimMeshData(0);
                // Both model references are cleared for the unarmed case; LoadWeaponMesh removed
                // both WeaponInfoDic entries only if 0 differed from CurrentWeaponTid.
                LeftWeaponModel = null;
                RightWeaponModel = null;
            }
        }
    }
    /// <summary>
    /// 武器加载动作文件
    /// </summary>
    public void LoadWeaponAnimMeshData(uint WeaponTid)
    {
        // Mesh and action data are reread only when the weapon type id changed, and Init sets
        // CurrentWeaponTid to ConstInt.MaxID so the first call takes this branch.
        if (CurrentWeaponTid != WeaponTid)
        {

            if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty == true)
            {
                BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty = false;
            }
            // The id is stored before loading, so a repeated call with the same id takes the other
            // branch.
            CurrentWeaponTid = WeaponTid;
            LoadWeaponMesh(WeaponTid);
            LoadWeaponAnim(WeaponTid);
        }
        else
        {
            // With the same weapon, a clear IsDirty turns on IsPaused and IsShown; the check that
            // follows clears IsDirty again, so in this branch it always ends false.
            if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty == false)
            {
                BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty = true;
                BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsPaused = true;
                BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsShown = true;
            }
            //副武器显示动画逻辑
            if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty == true)
            {
                BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsDirty = false;
            }

            // The deputy weapon's id is updated just when it differs from the last one seen.
            if (GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON) != null)
            {
                // No paths are queued for the deputy weapon here; only the stored id and the
                // IsShown flag change.
                if (mCurDeputyWeaponTid != GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON).TypeId)
                {
                    mCurDeputyWeaponTid = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON).TypeId;
                    if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsShown == false)
                    {
                        BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsShown = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 加载武器动作动作
    /// </summary>
    /// <param name="WeaponTid"></param>
    public void LoadWeaponAnim(uint WeaponTid)
    {
        if (WeaponTid != 0)
        {
            // The weapon's ImageAnim picks the action set; 0 means it has none, and then
            // AnimResURL, the action names and AnimListDic keep their old values.
            ImageAnimKey = CSVData.ItemBaseCsv.Instance.GetItemData(WeaponTid).ImageAnim;
            if (ImageAnimKey != 0)
            {
                if (mCharAnimCSVFile == null)
                {
                    mCharAnimCSVFile = CSVTableBundle.Load("charImageAnimationSource");
                }
                // The row key joins shape and action set: BodyShapeID 3 with ImageAnimKey 12 gives
                // 3012, so action keys from 0 to 999 stay inside their shape's block.
                int ID = BodyShapeID * 1000 + ImageAnimKey;
                string path = mCharAnimCSVFile[ID]["path"];
                // The clip file path is queued for download and becomes AnimResURL.
                SetURLPath(ref AnimResURL, ref path);
                BreathAnim = mCharAnimCSVFile[ID]["breath"];
                ReloadAnim = mCharAnimCSVFile[ID]["reload"];
                ShootAnim = mCharAnimCSVFile[ID]["breath"];
                UIRest1Anim = mCharAnimCSVFile[ID]["reload"];
                UIRest2Anim = mCharAnimCSVFile[ID]["uiRest01"];
                UIRest3Anim = mCharAnimCSVFile[ID]["uiRest02"];
                // Both weapon window lists get the reload, shoot and breath names in that order;
                // the image window list gets the three UI rest names.
                SetAnimList(AnimList.ShowWinList, ReloadAnim, ShootAnim, BreathAnim);
                SetAnimList(AnimList.BringWeaponList, ReloadAnim, ShootAnim, BreathAnim);
                SetAnimList(AnimList.RanAnimList,UIRest1Anim,UIRest2Anim,UIRest3Anim);
            }
        }
        else
        {
            if (mCharAnimCSVFile == null)
            {
                mCharAnimCSVFile = CSVTableBundle.Load("charImageAnimationSource");
            }
            ImageAnimKey = 0;
            // With no weapon the key is the shape's base row, for example BodyShapeID 3 gives
            // 3000.
            int ID = BodyShapeID * 1000 + ImageAnimKey;
            string path = mCharAnimCSVFile[ID]["path"];
            SetURLPath(ref AnimResURL, ref path);
            BreathAnim = mCharAnimCSVFile[ID]["breath"];
            ReloadAnim = mCharAnimCSVFile[ID]["reload"];
            ShootAnim = mCharAnimCSVFile[ID]["breath"];
            UIRest1Anim = mCharAnimCSVFile[ID]["reload"];
            UIRest2Anim = mCharAnimCSVFile[ID]["uiRest01"];
            UIRest3Anim = mCharAnimCSVFile[ID]["uiRest02"];
            // Without a weapon, the two weapon window lists hold only the breath name.
            SetAnimList(AnimList.ShowWinList, BreathAnim);
            SetAnimList(AnimList.BringWeaponList, BreathAnim);
            SetAnimList(AnimList.RanAnimList, UIRest1Anim, UIRest2Anim, UIRest3Anim);
        }
    }
    /// <summary>
    /// 加载武器组件
    /// </summary>
    /// <param name="WeaponTid"></param>
    public void LoadWeaponMesh(uint WeaponTid)
    {
        // The weapon table is loaded only for a real weapon; for id 0 both hand ids below are 0,
        // so SetWeaponInfo, its only reader, is not called.
        if (mCharShapCSVFile == null)
        {
            if (WeaponTid != 0)
            {
                mCharShapCSVFile = CSVTableBundle.Load(CSVString.table_item_weapon);
            }
        }
        int LWeaponID = -1;
        int RWeaponID = -1;
        if (WeaponTid != 0)
        {
            LWeaponID = CSVData.ItemBaseCsv.Instance.GetItemData(WeaponTid).LWeaponID;
            RWeaponID = CSVData.ItemBaseCsv.Instance.GetItemData(WeaponTid).RWeaponID;
        }
        else
        {
            LWeaponID = 0;
            RWeaponID = 0;
        }
        // LWeaponID fills the HandType.Right entry and RWeaponID the HandType.Left entry. An id of
        // 0 or less removes the entry, so OnAllDownloadFinish then clears that hand's model and
        // shape.
        if (LWeaponID > 0)
        {
            SetWeaponInfo(HandType.Right, LWeaponID);
        }
        else
        {
            RemoveWeaponInfo(HandType.Right);
        }
        if (RWeaponID > 0)
        {
            SetWeaponInfo(HandType.Left, RWeaponID);
        }
        else
        {
            RemoveWeaponInfo(HandType.Left);
        }
    }
    /// <summary>
    /// 设置一把武器显示信息
    /// </summary>
    /// <param name="handtype"></param>
    /// <param name="weaponid"></param>
    private void SetWeaponInfo(HandType handtype, int weaponid)
    {
        // WeaponInfoDic is a public field, so a null set from outside is replaced before use.
        if (WeaponInfoDic == null)
        {
            WeaponInfoDic = new Dictionary<HandType, HandConfigInfo>();
        }
        // An existing entry is updated in place and its HandConfigInfo object reused; a new hand
        // gets a fresh entry.
        if (WeaponInfoDic.ContainsKey(handtype))
        {
            WeaponInfoDic[handtype].WeaponId = weaponid;
            string WeaponPrefabPath = mCharShapCSVFile[weaponid]["prefabPath"];
            // Passing the entry's URL by ref lets SetURLPath write the prefab path into it while
            // queuing it.
            SetURLPath(ref WeaponInfoDic[handtype].WeaponURL, ref WeaponPrefabPath);
            // Position and rotation columns fall back to 0 when missing or unparsable.
            WeaponInfoDic[handtype].WeaponPosition = new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posX"],0f),
                                       CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posY"],0f),
                                       CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posZ"],0f));
            WeaponInfoDic[handtype].WeaponRotation = new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotX"],0f),
                                  CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotY"],0f),
                                  CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotZ"],0f));
            WeaponInfoDic[handtype].WeaponScale = new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleX"],0f),
                                CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleY"], 1f),
                                CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleZ"], 1f));
        }
        else
        {
            WeaponInfoDic.Add(handtype, new HandConfigInfo(weaponid,
                                                              mCharShapCSVFile[weaponid]["prefabPath"],
                                                              new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posX"],0f),
                                                                          CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posY"],0f),
                                                                          CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["posZ"],0f)),
                                                              new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotX"],0f),
                                                                          CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotY"],0f),
                                                                          CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["rotZ"],0f)),
                                                              new Vector3(CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleX"],0f),
                                                                         CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleY"], 1f),
                                                                         CastUtil.ParseFloat(mCharShapCSVFile[weaponid]["scaleZ"], 1f))));
            // The constructor already set the URL; this call queues the same prefab path for
            // download.
            string WeaponPrefabPath = mCharShapCSVFile[weaponid]["prefabPath"];
            SetURLPath(ref WeaponInfoDic[handtype].WeaponURL, ref WeaponPrefabPath);
        }
    }
    /// <summary>
    /// 移除一把武器显示信息
    /// </summary>
    /// <param name="handtype"></param>
    private void RemoveWeaponInfo(HandType handtype)
    {
        // Removing a hand that has no entry does nothing.
        if (WeaponInfoDic.ContainsKey(handtype))
        {
           bool flag = WeaponInfoDic.Remove(handtype);
        }
    }
    /// <summary>
    /// 设置路径
    /// </summary>
    /// <param name="oldpath"></param>
    /// <param name="newpath"></param>
    private void SetURLPath(ref string oldpath, ref string newpath)
    {
        // Each call adds newpath to UrlList; an oldpath already in the list has one copy removed
        // first.
        if (UrlList.Contains(oldpath))
        {
            bool flag = UrlList.Remove(oldpath);
            UrlList.Add(newpath);
        }
        else
        {
            // When oldpath is not queued, the field takes the new path; for example, CharBodyURL
            // becomes the charImage prefabPath.
            oldpath = newpath;
            UrlList.Add(newpath);
        }
    }
    /// <summary>
    /// 路径加载完毕回调
    /// </summary>
    public void OnAllDownloadFinish()
    {
        // Assets are read back from the cache by the URLs stored when the paths were queued.
        CharBody = ResKit.ObjCache.GetObj(CharBodyURL);
        CharSkin = ResKit.ObjCache.GetObj(CharSkinURL);
        AnimRes = ResKit.ObjCache.GetObj(AnimResURL);
        // The figure needs all three assets. If any is missing, all three are nulled and nothing
        // in the scene changes.
        if (CharBody == null || CharSkin == null || AnimRes == null)
        {
            CharBody = null;
            CharSkin = null;
            AnimRes = null;
            return;
        }
        // Each completed download creates a body instance under the view's OriginalRoot, scaled by
        // the charImage scale values.
        mBodyShape = EngineUtil.Create3DMesh(BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot, CharBody);
        mBodyShape.transform.localScale = mScale;
        //皮肤变化时刷新
        if (mBodyShape != null)
        {
            // The skin is rebuilt only when the image type changed. CurrentImageTid is set here,
            // after the assets exist, so LoadCharMeshData keeps rereading rows until a download
            // completes.
            if (CurrentImageTid != ImageItem.TypeID)
            {
                CurrentImageTid = ImageItem.TypeID;
                //重定向骨架
                Transform[] ths = mBodyShape.GetComponentsInChildren<Transform>();

                if (mBodySkin != null)
                {
                    UnityEngine.Object.Destroy(mBodySkin);
                    mBodySkin = null;
                }

                mBodySkin = UnityEngine.Object.Instantiate(CharSkin) as GameObject;
                // The skin prefab's own position, rotation and scale are kept and reapplied as
                // local values once it is parented to OriginalRoot.
                Vector3 pos = mBodySkin.transform.position;
                Quaternion rot = mBodySkin.transform.rotation;
                Vector3 scale = mBodySkin.transform.localScale;
                mBodySkin.transform.parent = BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().GetBhvr().OriginalRoot;
                mBodySkin.transform.localPosition = pos;
                mBodySkin.transform.localRotation = rot;
                mBodySkin.transform.localScale = scale;
                // The skin takes the layer of OriginalRoot's GameObject.
                EngineUtil.ChangeLayer(mBodySkin, mBodySkin.transform.parent.gameObject.layer);

                List<Transform> bones = new List<Transform>();
                SkinnedMeshRenderer skin = mBodySkin.GetComponentInChildren<SkinnedMeshRenderer>();

                // Each skin bone is replaced by the body transform with the same name, in the same
                // order, so the mesh's bone indices still match; a missing name logs an error and
                // leaves null in that slot.
                foreach (Transform bone in skin.bones)
                {
                    var newBone = EngineUtil.FindTransformByName(ths, bone.name);
                    if (newBone == null)
                    {
                        Debug.LogError("this bone not find in mesh!");
                    }
                    bones.Add(newBone);
                }
                skin.bones = bones.ToArray();
                // The root bone is also looked up by name, and then the shared mesh's bounds are
                // recalculated.
                skin.rootBone = EngineUtil.FindTransformByName(ths, skin.rootBone.name);
                skin.sharedMesh.RecalculateBounds();
            }
        }

        // The animation is created on the body from AnimRes after each completed download,
        // including when the skin was kept.
        mAnimation = EngineUtil.Create3DAnim(mBodyShape, AnimRes);
        Transform[] thans = mAnimation.gameObject.GetComponentsInChildren<Transform>();
        mRightHandNode = EngineUtil.FindTransformByName(thans, mAnimNamePath[0]);
        mLeftHandNode = EngineUtil.FindTransformByName(thans, mAnimNamePath[1]);
        // A hand with no entry gets a null model, so its old weapon shape is destroyed below.
        if (WeaponInfoDic.ContainsKey(HandType.Right))
        {
            RightWeaponModel = ResKit.ObjCache.GetObj(WeaponInfoDic[HandType.Right].WeaponURL);
        }
        else
        {
            RightWeaponModel = null;
        }
        if (WeaponInfoDic.ContainsKey(HandType.Left))
        {
            LeftWeaponModel = ResKit.ObjCache.GetObj(WeaponInfoDic[HandType.Left].WeaponURL);
        }
        else
        {
            LeftWeaponModel = null;
        }

        //加载右手武器
        if (RightWeaponModel != null)
        {
            // The previous weapon is destroyed before the new one is created, so this code keeps
            // at most one shape per hand.
            if (RightWeaponShape != null)
            {
                UnityEngine.Object.Destroy(RightWeaponShape);
                RightWeaponShape = null;
            }

            if (WeaponInfoDic.ContainsKey(HandType.Right))
            {
                // Create3DWeaponMesh receives the hand's HandConfigInfo, with position, rotation
                // and scale from the weapon table.
                RightWeaponShape = EngineUtil.Create3DWeaponMesh(mRightHandNode, RightWeaponModel, WeaponInfoDic[HandType.Right], HandType.Right);
            }

        }
        else if (RightWeaponShape != null)
        {
            UnityEngine.Object.Destroy(RightWeaponShape);
            RightWeaponShape = null;
        }
        //加载左手武器
        if (LeftWeaponModel != null)
        {
            if (LeftWeaponShape != null)
            {
                UnityEngine.Object.Destroy(LeftWeaponShape);
                LeftWeaponShape = null;
            }

            if (WeaponInfoDic.ContainsKey(HandType.Left))
            {
                LeftWeaponShape = EngineUtil.Create3DWeaponMesh(mLeftHandNode, LeftWeaponModel, WeaponInfoDic[HandType.Left], HandType.Left);
            }
        }
        else if (LeftWeaponShape != null)
        {
            UnityEngine.Object.Destroy(LeftWeaponShape);
            LeftWeaponShape = null;
        }

        //备用武器加载流程
        if (BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsShown == false)
        {
            // Reached only when all three assets loaded, so IsShown is raised after the figure is
            // assembled.
            BehaviourLocator<MainCharImageView, MainCharImageBhvr>.GetInstance().IsShown = true;
        }
    }
    /// <summary>
    /// 设置动作列表
    /// </summary>
    /// <param name="animlist"></param>
    /// <param name="str"></param>
    private void SetAnimList(AnimList animlist, params string[] str)
    {
        // AnimListDic is a public field, so a null one is recreated before use.
        if (AnimListDic == null)
        {
            AnimListDic = new Dictionary<AnimList, List<string>>();
        }
        if (AnimListDic.ContainsKey(animlist))
        {
            if (AnimListDic[animlist] == null)
            {
                AnimListDic[animlist] = new List<string>();
            }
        }
        else
        {
            AnimListDic.Add(animlist, new List<string>());
        }
        // The key's list is emptied and refilled with the names in the given order; passing no
        // names leaves it empty.
        AnimListDic[animlist].Clear();
        for (int i = 0; i < str.Length; i++)
        {
            AnimListDic[animlist].Add(str[i]);
        }
    }


}
