/*
 * Drives a character's legacy Animation component from pawn movement and from weapon and combat
 * events. InitForPlayer binds the body shape, bones and move parameters. ReloadAnimAsset maps body
 * shape and weapon to a table key and downloads that clip bundle. OnPawnAnimDownloadFinish then
 * fills the clip slots from the key's row, configures layers and sets mInited. After that,
 * FixedUpdate derives velocity from position changes, and Update blends idle, directional, jump
 * and turn clips and plays footsteps. LateUpdate rotates the root and upper-body bones after the
 * pose is sampled, while Play*, SetDead and Respawn handle one-shot actions.
 */
using System.Collections.Generic;
using UnityEngine;
using ResKit;
using Gameplay;
using NetGame.Player;

namespace NetGame.PlayerApp
{
   
    /// <summary>
    /// Movement clips live in mMoveAnims in blocks of eight per CharMoveState. Upper-body actions
    /// play on layer 1 with a mixing transform, and mIsDead suspends Update and LateUpdate until
    /// Respawn.
    /// </summary>
    public class PlayerAnim : MonoBehaviour, AnimBehaviour
    {
        /// <summary>
        /// False while a clip bundle downloads; the three update methods return at once until
        /// OnPawnAnimDownloadFinish sets it.
        /// </summary>
        private bool mInited;

        private PlayerBodyShapeLoader mBodyShape;
        private NetPawnBase mPawnBase;
        private Transform mRootBone;
        private Transform mUpperBodyBone;

        private CharMoveParam mMoveParam;

        /// <summary>
        /// 所有动画的 虚类列表
        /// </summary>
        public MoveAnimation[] mMoveAnims = new MoveAnimation[20];
        /// <summary>
        /// Indexed by the byte value of the move state: slot 0 is filled from the UnitIdle column,
        /// slot 1 from UnitCrouchIdle.
        /// </summary>
        private AnimationClip[] mIdleAnims = new AnimationClip[2];
        private AnimationClip[] mTurnAnims = new AnimationClip[2];
        /// <summary>
        /// Of the four slots in each shoot array, only index 0 is assigned a clip; index 1 is
        /// explicitly nulled on each load.
        /// </summary>
        private AnimationClip[] mShootAnims = new AnimationClip[4];
        private AnimationClip[] mShoot2Anims = new AnimationClip[4];
        private AnimationClip[] mShoot3Anims = new AnimationClip[4];

        private AnimationClip mTakeOffAnim; //起飞动画
        private AnimationClip mFlyIdleAnim; //空中动画
        private AnimationClip mLandAnim; //降落动画

        private AnimationClip mReloadAnim;
        private AnimationClip mPrepareAnim;
        private AnimationClip mWoundAnim;

        private List<AnimationClip> mDieAnims = new List<AnimationClip>();
        private List<AnimationClip> mHeadshotAnims = new List<AnimationClip>();



        private Animation mAnimation;

        /// <summary>
        /// Called once the requested clip set is ready: immediately when the key is already loaded,
        /// otherwise at the end of OnPawnAnimDownloadFinish.
        /// </summary>
        private OnPlayerAnimReady mPlayerAnimReadyNotify;
        /// <summary>
        /// Key of the current clip set (body shape * 10000 + modified weapon id); -1 before any set
        /// has been chosen.
        /// </summary>
        private int mAnimKey = -1;
        private int mWeaponTypeId;

        // data
        // idle的权重计算 Max MIn
        public static float[] maxIdleSpeed = {0.5f, 0.5f, 0.5f};
        /// <summary>
        /// Indexed by move state together with maxIdleSpeed: InverseLerp(minWalkSpeed,
        /// maxIdleSpeed, speed) maps speed 0.5 or less to idle weight 1, speed 1.5 or more to 0,
        /// and speed 1.0 to 0.5. Update and LateUpdate both use this mapping.
        /// </summary>
        public static float[] minWalkSpeed = {1.5f, 1.5f, 1.5f};

        private System.Action<PlayerAnim> woundEndNotify = null;
        private string currentWoundAnimName = null;

        /// <summary>
        /// Degrees per second at which moveDirectionAngle chases moveTargetAngle in LateUpdate; at
        /// 180 a 45 degree diagonal offset is reached in 0.25 s.
        /// </summary>
        public float moveSmoothAngleSpeed = 180f; //移动平滑转向速度
        /// <summary>
        /// Yaw offset in degrees currently applied to the root bone; moveTargetAngle is the Angle
        /// of the chosen movement entry, or 0.
        /// </summary>
        private float moveDirectionAngle = 0; //当前速度方向
        private float moveTargetAngle = 0; //目标速度方向
        /// <summary>
        /// Physics state from the previous Update, compared with the current one to detect the
        /// take-off and land transitions.
        /// </summary>
        private PhysicsState mLastPhyState = PhysicsState.kPS_On;
        private CharMoveState mLastMoveState = CharMoveState.kST_Stand;

        private Vector3 mLastPosition = Vector3.zero;

        // moving

        private Vector3 mVelocity = Vector3.zero;
        /// <summary>
        /// Horizontal velocity in pawn space. FixedUpdate stores it unnormalised, Update overwrites
        /// it with a unit vector while moving, and LateUpdate reads whichever was written last.
        /// </summary>
        private Vector3 mLocalVelocity = Vector3.zero;

        //跳跃落体动画
        private float mAngle; //当前移动与朝向角度 0 向前 (-2,2) 向后 (-0.5, -1.5) 左移 (0.5,1.5) 右移
        private float mYVelocity, mLastYVelocity; //上下坠落速度
        // body
        private float mLowerBodyDeltaAngle; //身体下半部分角度偏移
        /// <summary>
        /// Update compares these two to decide whether a turn clip is needed; LateUpdate moves
        /// them.
        /// </summary>
        private Vector3 mLowerBodyForwardTarget = Vector3.forward; //下半身指向目标
        private Vector3 mLowerBodyForward = Vector3.forward; //下半身朝向
        // anims
        private float mIdleWeight; //闲置动画权重

        /// <summary>
        /// Best-matching directional entry from the last frame that moved. The still-standing
        /// branch does not clear it, so the footstep check sees the previous choice.
        /// </summary>
        private MoveAnimation mBestAnimation;

        // footstep
        private float mLastFootstepTime;
        private float mLastAnimTime;
        
        /// <summary>
        /// Counts FixedUpdate calls for characters that are not the main character; their velocity
        /// is sampled only on every second call.
        /// </summary>
        private int mFrameCounter;
		private bool mIsDead;
        private bool isKeepPrepareState = false;  //是否保持瞄准状态，如果设定为false，可以在射击后不恢复瞄准状态，如雪豹瞄准后不需要恢复瞄准姿态
        private long mDownKey;
        private string mUrl;


        private NetGame.Player.NetPlayerPawnBase Player
        {
            get
            {
                return mPawnBase as NetGame.Player.NetPlayerPawnBase;
            }
        }
		
        /// <summary>
        /// Receives weapon info and plays sounds. Each completed bundle load replaces it with the
        /// body shape's handler, overriding one set through SetAnimEventHandlerForAi.
        /// </summary>
        private AnimEventHandler mAnimEventHandler;

        public Animation Animation
        {
            get { return mAnimation; }
        }

        public void SetAnimEventHandlerForAi(AnimEventHandler h)
        {
            mAnimEventHandler = h;
        }

        //动画播放权重设定（状态，上半身，下半身，停止后动画权重，速度）
        private void SetMoveStateAnim(CharMoveState state, AnimationClip clipForward, AnimationClip clipBack,
            AnimationClip clipLeft, AnimationClip clipRight, float forwardDist, float backDist, float leftDist, float rightDist, bool isLoop)
        {
            // Fills the eight slots starting at state*8. Slots 0 to 3 are forward, back, left and
            // right; slots 4 to 7 are diagonals that reuse the forward or back clip with a root
            // yaw of 45 degrees either way. With 20 slots, only states whose integer value is 0 or
            // 1 fit.
            mMoveAnims[(int) state*8 + 0] = new MoveAnimation();
            mMoveAnims[(int) state*8 + 0].State = state;
            mMoveAnims[(int) state*8 + 0].Velocity = new Vector3(0, 0, 1);
            mMoveAnims[(int)state * 8 + 0].Clip = clipForward;
            mMoveAnims[(int)state * 8 + 0].IsLoop = isLoop;
            mMoveAnims[(int)state * 8 + 0].AnimMoveDistance = forwardDist;

            mMoveAnims[(int)state*8 + 1] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 1].State = state;
            mMoveAnims[(int)state*8 + 1].Velocity = new Vector3(0, 0, -1);
            mMoveAnims[(int)state*8 + 1].Clip = clipBack;
            mMoveAnims[(int)state*8 + 1].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 1].AnimMoveDistance = backDist;

            mMoveAnims[(int)state*8 + 2] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 2].State = state;
            mMoveAnims[(int)state*8 + 2].Velocity = new Vector3(-1, 0, 0);
            mMoveAnims[(int)state*8 + 2].Clip = clipLeft;
            mMoveAnims[(int)state*8 + 2].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 2].AnimMoveDistance = leftDist;

            mMoveAnims[(int)state*8 + 3] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 3].State = state;
            mMoveAnims[(int)state*8 + 3].Velocity = new Vector3(1, 0, 0);
            mMoveAnims[(int)state*8 + 3].Clip = clipRight;
            mMoveAnims[(int)state*8 + 3].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 3].AnimMoveDistance = rightDist;

            // 斜向移动使用前后动画并旋转根骨骼
            mMoveAnims[(int)state*8 + 4] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 4].State = state;
            mMoveAnims[(int)state*8 + 4].Velocity = new Vector3(-1, 0, 1);
            mMoveAnims[(int)state*8 + 4].Clip = clipForward;
            mMoveAnims[(int)state*8 + 4].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 4].AnimMoveDistance = forwardDist;
            mMoveAnims[(int)state*8 + 4].Angle = -45;

            mMoveAnims[(int)state*8 + 5] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 5].State = state;
            mMoveAnims[(int)state*8 + 5].Velocity = new Vector3(1, 0, 1);
            mMoveAnims[(int)state*8 + 5].Clip = clipForward;
            mMoveAnims[(int)state*8 + 5].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 5].AnimMoveDistance = forwardDist;
            mMoveAnims[(int)state*8 + 5].Angle = 45;

            mMoveAnims[(int)state*8 + 6] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 6].State = state;
            // Positive yaw turns a direction toward +x, so rotating the back clip's travel
            // (0,0,-1) by +45 gives (-0.71,0,-0.71), which is back-left.
            mMoveAnims[(int)state*8 + 6].Velocity = new Vector3(-1, 0, -1);
            mMoveAnims[(int)state*8 + 6].Clip = clipBack;
            mMoveAnims[(int)state*8 + 6].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 6].AnimMoveDistance = backDist;
            mMoveAnims[(int)state*8 + 6].Angle = 45;

            mMoveAnims[(int)state*8 + 7] = new MoveAnimation();
            mMoveAnims[(int)state*8 + 7].State = state;
            mMoveAnims[(int)state*8 + 7].Velocity = new Vector3(1, 0, -1);
            mMoveAnims[(int)state*8 + 7].Clip = clipBack;
            mMoveAnims[(int)state*8 + 7].IsLoop = isLoop;
            mMoveAnims[(int)state*8 + 7].AnimMoveDistance = backDist;
            mMoveAnims[(int)state*8 + 7].Angle = -45;
        }

        private void AnimationSetup()
        {
            // Every filled movement slot gets its velocity normalised by Init and its clip put on
            // layer 0, with loop or once wrap.
            for (int i = 0; i < mMoveAnims.Length; ++i)
            {
                var moveAnim = mMoveAnims[i];
                if (moveAnim != null)
                {
                    if (moveAnim.Clip != null)
                    {
                        moveAnim.Init();
                        mAnimation[moveAnim.Clip.name].layer = 0;
                        mAnimation[moveAnim.Clip.name].enabled = true;

                        mAnimation[moveAnim.Clip.name].wrapMode = moveAnim.IsLoop ? WrapMode.Loop : WrapMode.Once;
                    }
                      
                }
            }
            // Keeps the layer-0 movement clips at the same normalised time, so cross-fading
            // between directions does not jump the step cycle.
            mAnimation.SyncLayer(0);

            // Idle, take-off, fly-idle and land clips go on layer 1 above the movement clips;
            // their weights, set in Update, decide how much they override the legs.
            foreach(var clip in mIdleAnims)
            {
                if(clip != null)
                {
                    mAnimation[clip.name].layer = 1;
                    mAnimation[clip.name].enabled = true;
                    mAnimation[clip.name].wrapMode = WrapMode.Loop;
                }
            }

            if (mTakeOffAnim != null)
            {
                mAnimation[mTakeOffAnim.name].layer = 1;
                mAnimation[mTakeOffAnim.name].enabled = true;
                mAnimation[mTakeOffAnim.name].wrapMode = WrapMode.Once;
            }
            if (mFlyIdleAnim != null)
            {
                mAnimation[mFlyIdleAnim.name].layer = 1;
                mAnimation[mFlyIdleAnim.name].enabled = true;
                mAnimation[mFlyIdleAnim.name].wrapMode = WrapMode.Loop;
            }

            if (mLandAnim != null)
            {
                mAnimation[mLandAnim.name].layer = 1;
                mAnimation[mLandAnim.name].enabled = true;
                mAnimation[mLandAnim.name].wrapMode = WrapMode.Once;
            }

            // Turn clips share layer 0 with movement, so a turn cross-fade fades out the
            // directional clip.
            foreach (var clip in mTurnAnims)
            {
                if (clip == null)
                {
                    continue;
                }
                mAnimation[clip.name].layer = 0;
                mAnimation[clip.name].enabled = true;
                mAnimation[clip.name].wrapMode = WrapMode.Once;
            }
            mAnimation.SyncLayer(2);
            //开火射击动画
            foreach(var clip in mShootAnims)
            {
                if(clip != null)
                {
                    mAnimation[clip.name].layer = 1;
                    mAnimation[clip.name].enabled = true;
                    mAnimation[clip.name].wrapMode = WrapMode.Once;
                    // The mixing transform limits shoot clips to mUpperBodyBone and its children,
                    // so they layer over the leg animation; reload, prepare and wound below are
                    // set up the same way.
                    mAnimation[clip.name].AddMixingTransform(mUpperBodyBone);
                }
            }
            //开火射击动画2
            foreach (var clip in mShoot2Anims)
            {
                if (clip != null)
                {
                    mAnimation[clip.name].layer = 1;
                    mAnimation[clip.name].enabled = true;
                    mAnimation[clip.name].wrapMode = WrapMode.Once;
                    mAnimation[clip.name].AddMixingTransform(mUpperBodyBone);
                }
            }
            //开火射击动画3
            foreach (var clip in mShoot3Anims)
            {
                if (clip != null)
                {
                    mAnimation[clip.name].layer = 1;
                    mAnimation[clip.name].enabled = true;
                    mAnimation[clip.name].wrapMode = WrapMode.Once;
                    mAnimation[clip.name].AddMixingTransform(mUpperBodyBone);
                }
            }
            //换弹动画
            if(mReloadAnim != null)
            {
                mAnimation[mReloadAnim.name].layer = 1;
                mAnimation[mReloadAnim.name].enabled = true;

                mAnimation[mReloadAnim.name].wrapMode = WrapMode.Once;
                mAnimation[mReloadAnim.name].AddMixingTransform(mUpperBodyBone);            
            }

            //瞄准动画
            if (mPrepareAnim != null)
            {
                mAnimation[mPrepareAnim.name].layer = 1;
                mAnimation[mPrepareAnim.name].enabled = true;
               
                mAnimation[mPrepareAnim.name].wrapMode = WrapMode.Once;
                mAnimation[mPrepareAnim.name].AddMixingTransform(mUpperBodyBone);     
            }

            //受伤动画
            if(mWoundAnim != null)
            {
                mAnimation[mWoundAnim.name].layer = 1;
                mAnimation[mWoundAnim.name].enabled = true;
                mAnimation[mWoundAnim.name].wrapMode = WrapMode.Once;
                mAnimation[mWoundAnim.name].AddMixingTransform(mUpperBodyBone);
            }

            // Death clips get no mixing transform and so animate the whole body.
            foreach(var clip in mDieAnims)
            {
                if(clip != null)
                {
                    mAnimation[clip.name].layer = 1;
                    mAnimation[clip.name].enabled = true;

                    mAnimation[clip.name].wrapMode = WrapMode.Once;
                }         
            }

            foreach(var clip in mHeadshotAnims)
            {
                if(clip != null)
                {
		    // Headshot clips are additionally skipped when the Animation has no state under their
		    // name.
		    if (mAnimation[clip.name] != null)
		    {
                    	mAnimation[clip.name].layer = 1;
                    	mAnimation[clip.name].enabled = true;

                    	mAnimation[clip.name].wrapMode = WrapMode.Once;
		    }
                }
            }
        }

        // 第一视角
        public void InitForPlayer(PlayerBodyShapeLoader bodyShape)
        {
            // Must run before ReloadAnimAsset, which reads mBodyShape. A missing bone is only
            // logged, and LateUpdate skips null bones.
            mBodyShape = bodyShape;
            mPawnBase = bodyShape.GetPawnBase();
			mRootBone = mBodyShape.GetRootBone();
            if (mRootBone == null)
            {
                Debug.LogError("RootBone of " + bodyShape.BodyShapeId);
            }
            mUpperBodyBone = mBodyShape.GetUpperBodyBone();
            if (mUpperBodyBone == null)
            {
                Debug.LogError("UpperBodyBone of " + bodyShape.BodyShapeId);
            }

            mMoveParam = mPawnBase.MoveParam;
            // This component is replaced by the one EngineUtil.CreateAnim returns once a clip
            // bundle loads.
            mAnimation = bodyShape.GetModelObject().GetComponent<Animation>();
        }

        /// <summary>
        /// Selects the clip set for a body shape and weapon. If the key matches the loaded set, it
        /// only refreshes weapon info and notifies at once. Otherwise it stops the current clips
        /// and starts a download that finishes in OnPawnAnimDownloadFinish.
        /// </summary>
        public void ReloadAnimAsset(int itemTypeId, OnPlayerAnimReady notify)
        {
            mPlayerAnimReadyNotify = notify;
            mWeaponTypeId = itemTypeId;
            int weaponIdModified = 0;
            if (mWeaponTypeId > 0)
            {
                var uidTable = CSVTableBundle.Load("uid_modified");
                weaponIdModified = CastUtil.ParseInt(uidTable[mWeaponTypeId]["id_modified"]);
            }

            // Example: body shape 12 with modified id 305 gives 120305. A weapon type id of 0 or
            // less skips the uid_modified lookup and uses 0.
            int animKey = mBodyShape.BodyShapeId * 10000 + weaponIdModified;

            if (animKey == mAnimKey)
            {
                if (mAnimEventHandler != null)
                {
                    mAnimEventHandler.SetWeaponInfo(mWeaponTypeId, 0);
                }

                if (mPlayerAnimReadyNotify != null)
                {
                    mPlayerAnimReadyNotify(this);
                }
                return;
            }
            else
            {
                mAnimKey = animKey;
            }

            var url = string.Empty;
            var table = CSVTableBundle.Load("action_icon");
            if (table.IsExistKey(mAnimKey))
            {
                url = table[mAnimKey]["url"];
            }
            else
            {
                Debug.LogError("action unit: EntryID cannot be found:" + mAnimKey);
                return;
            }
            
            // Clearing mInited halts the per-frame updates during the download, and stopping the
            // old clips keeps the previous set from running on.
            mInited = false;
			if (mAnimation != null)
			{
				mAnimation.Stop();
			}
            mUrl = url;
            ResKit.ObjCache.StartDownload(new string[] { mUrl }, OnPawnAnimDownloadFinish);
        }

        /// <summary>
        /// Download callback. If the pawn is gone or the bundle object is missing, it returns
        /// without setting mInited, so the update methods stay idle.
        /// </summary>
        public void OnPawnAnimDownloadFinish()
        {
            if (mPawnBase == null)
                return;

            UnityEngine.Object animObj = ResKit.ObjCache.GetObj(mUrl);
            if (animObj == null)
                return;

            // Every clip below is looked up by the name in this key's action_icon row; a name with
            // no matching clip leaves that slot null.
            mAnimation = EngineUtil.CreateAnim(mBodyShape.GetModelObject(), animObj, this, true);

            var animTable = CSVTableBundle.Load("action_icon");
            int animKey = mAnimKey;

            // Move0 columns fill the kST_Stand block and Move1 columns the kST_Crouch block. Each
            // Dist value is the movement speed at which that clip plays at rate 1.
            SetMoveStateAnim(CharMoveState.kST_Stand, mAnimation.GetClip(animTable[animKey]["Move0Forward"]),
                mAnimation.GetClip(animTable[animKey]["Move0Backward"]),
                mAnimation.GetClip(animTable[animKey]["Move0Left"]), mAnimation.GetClip(animTable[animKey]["Move0Right"]),
                CastUtil.ParseFloat(animTable[animKey]["Move0ForwardDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move0BackwardDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move0LeftDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move0RightDist"]),
                true);

            SetMoveStateAnim(CharMoveState.kST_Crouch, mAnimation.GetClip(animTable[animKey]["Move1Forward"]),
                mAnimation.GetClip(animTable[animKey]["Move1Backward"]),
                mAnimation.GetClip(animTable[animKey]["Move1Left"]),mAnimation.GetClip(animTable[animKey]["Move1Right"]),
                CastUtil.ParseFloat(animTable[animKey]["Move1ForwardDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move1BackwardDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move1LeftDist"]),
                CastUtil.ParseFloat(animTable[animKey]["Move1RightDist"]),
                true);

            mIdleAnims[0] = mAnimation.GetClip(animTable[animKey]["UnitIdle"]);
            mIdleAnims[1] = mAnimation.GetClip(animTable[animKey]["UnitCrouchIdle"]);

            mTakeOffAnim = mAnimation.GetClip(animTable[animKey]["JumpJetTakeOff"]);
            mFlyIdleAnim = mAnimation.GetClip(animTable[animKey]["UnitFlyIdle"]);
            mLandAnim = mAnimation.GetClip(animTable[animKey]["JumpJetLand"]);

            mTurnAnims[0] = mAnimation.GetClip(animTable[animKey]["UnitTurnLeft"]);
            mTurnAnims[1] = mAnimation.GetClip(animTable[animKey]["UnitTurnRight"]);

            mShootAnims[0] = mAnimation.GetClip(animTable[animKey]["Shoot"]);
            mShootAnims[1] = null;

            mShoot2Anims[0] = mAnimation.GetClip(animTable[animKey]["Shoot2"]);
            mShoot2Anims[1] = null;

            mShoot3Anims[0] = mAnimation.GetClip(animTable[animKey]["Shoot3"]);
            mShoot3Anims[1] = null;

            mReloadAnim = mAnimation.GetClip(animTable[animKey]["UnitReload"]);
            mPrepareAnim = mAnimation.GetClip(animTable[animKey]["Prepare"]);
            mWoundAnim = mAnimation.GetClip(animTable[animKey]["PlayerWound"]);
            mDieAnims.Clear();
            mHeadshotAnims.Clear();
            // Up to three numbered die and headshot clips are collected; missing ones are skipped,
            // so either list may end up empty.
            for (int i = 1; i <= 3; ++i)
            {
                AnimationClip clip = mAnimation.GetClip(animTable[animKey][string.Format("Die{0}", i)]);
                if (clip != null)
                {
                    mDieAnims.Add(clip);
                }
            }
            for (int i = 1; i <= 3; ++i)
            {
                AnimationClip clip =
                    mAnimation.GetClip(
                        animTable[animKey][string.Format("Headshot{0}", i)]);
                if (clip != null)
                {
                    mHeadshotAnims.Add(clip);
                }
            }

            // Layer setup must follow the slot filling above, since it only configures clips
            // already assigned.
            AnimationSetup();

            mAnimEventHandler = mBodyShape.GetAnimEventHandler();
            if (mAnimEventHandler != null)
            {
                mAnimEventHandler.OwnerType = AnimEventHandler.HandlerOwnerType.PLAYER;
                mAnimEventHandler.FirstView = mPawnBase.FirstView;
                mAnimEventHandler.SetWeaponInfo(mWeaponTypeId, 0);
            }
            // Resetting the last position keeps the first FixedUpdate velocity from spanning the
            // whole download.
            mLastPosition = mPawnBase.Transform.position;
            mInited = true;
            if (mPlayerAnimReadyNotify != null)
            {
                mPlayerAnimReadyNotify(this);
            }
        }

        /// <summary>
        /// Acts once until Respawn. A headshot picks a random headshot clip; other deaths, or a
        /// headshot with none loaded, pick a random die clip. StopAll ends every other clip, and
        /// mIsDead keeps Update and LateUpdate from overriding the death pose.
        /// </summary>
        public void SetDead(bool isHeadshot)
        {
            if (mIsDead)
            {
                return;
            }
            mIsDead = true;

            AnimationClip diePlayClip = null;
            if (isHeadshot)
            {
                if (mHeadshotAnims.Count > 0)
                {
                    int randomIndex = RandomUtil.RandomIndex(mHeadshotAnims.Count);
                    diePlayClip = mHeadshotAnims[randomIndex];
                }
            }
            if (diePlayClip == null)
            {
                if (mDieAnims.Count > 0)
                {
                    int randomIndex = RandomUtil.RandomIndex(mDieAnims.Count);
                    diePlayClip = mDieAnims[randomIndex];
                }
            }

            if (diePlayClip != null)
            {
                mAnimation.CrossFade(diePlayClip.name, 0.05f, PlayMode.StopAll);
            }

            // The death sound goes through the pawn's own handler rather than mAnimEventHandler.
            AnimEventHandler animEvent = mPawnBase.GetAnimEventHandler();
			if (animEvent != null)
            {
                animEvent.PlayPlayerSound(SoundType.SOUND_TYPE_DIE);
            }
        }

		/// <summary>
		/// Only acts after SetDead. It stops the wound and death clips and lets Update resume
		/// blending from the current move state.
		/// </summary>
		public void Respawn()
		{
			if (!mIsDead)
			{
				return;
			}
			mIsDead = false;

			if (mWoundAnim != null)
			{
				mAnimation.Stop(mWoundAnim.name);
			}

			foreach(AnimationClip clip in mDieAnims)
			{
				if (clip != null)
				{
					mAnimation.Stop(clip.name);
				}
			}

			foreach(AnimationClip clip in mHeadshotAnims)
			{
				if (clip != null)
				{
					mAnimation.Stop(clip.name);
				}
			}
		}

        /// <summary>
        /// isStop takes precedence over isLoop. Otherwise the wrap mode is set on every call,
        /// because the same state may have been left looping by an earlier call.
        /// </summary>
        public void PlayReload(bool isLoop,bool isStop)
        {
            if (mReloadAnim == null)
            {
                return;
            }
            if (isStop)
            {
                mAnimation.Stop(mReloadAnim.name);
            }
            else
            {
				// else play the animation on upper body
				mAnimation[mReloadAnim.name].wrapMode = (isLoop ? WrapMode.Loop : WrapMode.Once);
                mAnimation.Play(mReloadAnim.name);
            }
        }

        public void PlayWound()
        {
            if (mWoundAnim != null)
            {
                // Stop rewinds the clip, so a hit during a running wound clip restarts it from the
                // beginning.
                mAnimation.Stop(mWoundAnim.name);
                mAnimation.Play(mWoundAnim.name);
            }

            if (mAnimEventHandler != null)
            {
                mAnimEventHandler.PlayPlayerSound(SoundType.SOUND_TYPE_HURT);
            }
        }

        /// <summary>
        /// Restarts the aim clip forwards from frame 0, and Sample applies that pose at once rather
        /// than on the next animation update. isKeepState decides whether OnAnimEnd and PlayFire
        /// later drop the aim pose.
        /// </summary>
        public void PlayPrepare(bool isKeepState)
        {
            if(mPrepareAnim != null)
            {
                isKeepPrepareState = isKeepState;
                mAnimation.Stop(mPrepareAnim.name);
                mAnimation[mPrepareAnim.name].speed = 1;
                mAnimation[mPrepareAnim.name].time = 0;
                mAnimation.Sample();			
                mAnimation.Play(mPrepareAnim.name);
            }
        }
        
        /// <summary>
        /// Plays the aim clip backwards from 0.02 s before its end toward its first frame, and
        /// clears the keep flag so OnAnimEnd stops it afterwards.
        /// </summary>
        public void PlayFinish()
        {
            if (mPrepareAnim != null)
            {
                isKeepPrepareState = false;
                mAnimation.Stop(mPrepareAnim.name);
                mAnimation[mPrepareAnim.name].speed = -1;
                mAnimation[mPrepareAnim.name].time = mAnimation[mPrepareAnim.name].length-0.02f;
                mAnimation.Sample();
                mAnimation.Play(mPrepareAnim.name);
            }
        }

        /// <summary>
        /// Firing cancels the aim clip unless PlayPrepare was told to keep it; PlayFire2 and
        /// PlayFire3 leave the aim clip running.
        /// </summary>
        public void PlayFire()
        {
            AnimationClip clip = mShootAnims[0];
            if (clip == null)
                return;

            if (mPrepareAnim != null && isKeepPrepareState == false)
            {
                mAnimation.Stop(mPrepareAnim.name);
            }

            mAnimation.Play(clip.name);
        }

        public void PlayFire2()
        {
            AnimationClip clip = mShoot2Anims[0];
            if (clip == null)
                return;
            
            mAnimation.Play(clip.name);
        }
        public void PlayFire3()
        {
            AnimationClip clip = mShoot3Anims[0];
            if (clip == null)
                return;

            mAnimation.Play(clip.name);
        }

        /// <summary>
        /// Same as PlayFire when a shoot clip exists; without one it calls PlayFire, which returns
        /// on the same null check.
        /// </summary>
        public void PlayLoopFire()
        {
            AnimationClip shootClip = mShootAnims[0];
            
            if (shootClip != null)
            { 
                if (mPrepareAnim != null && isKeepPrepareState == false)
                {
                    mAnimation.Stop(mPrepareAnim.name);
                }

                mAnimation.Play(shootClip.name);
            }
            else
            {
                PlayFire();
            }
        }

        /// <summary>
        /// Receives a finished clip's name. An aim clip that should not be kept is stopped, and a
        /// finished take-off chains into the looping fly-idle clip.
        /// </summary>
        public void OnAnimEnd(string animName)
        {
            if (mPrepareAnim != null)
            {
                if (animName == mPrepareAnim.name && isKeepPrepareState == false)
                {
                    mAnimation.Stop(mPrepareAnim.name);
                    return;
                }
            }

            if (mTakeOffAnim != null)
            {
                if (animName == mTakeOffAnim.name)
                {
                    if (mFlyIdleAnim != null)
                    {
                        mAnimation.Play(mFlyIdleAnim.name);
                    }
                }
            }
        }

        public void FixedUpdate()
        {
            if (!mInited) { return; }
            var player = mPawnBase as NetGame.Player.NetPlayerPawnBase;

            // 非主角每2帧更新一次数据
            if (player == null || !player.IsMainChar)
            {
                // deduce velocity from position movements every app frame
                if (++mFrameCounter != 2)
                {
                    return;
                }
                mFrameCounter = 0;
            }

            // Position change over one fixed step, converted to pawn space. The vertical part goes
            // to mYVelocity, and mAngle holds the heading of the horizontal remainder.
            mVelocity = (mPawnBase.Transform.position - mLastPosition)/ TimeSource.GetFixedDeltaTime(false);
            mLocalVelocity = mPawnBase.Transform.InverseTransformDirection(mVelocity);
            mYVelocity = mLocalVelocity.y;
            mLocalVelocity.y = 0;
            mAngle = HorizontalAngle(mLocalVelocity);
            mLastPosition = mPawnBase.Transform.position;
            mLastYVelocity = mYVelocity;
        }

        /// <summary>
        /// Per-frame blending. The idle weight is eased first because the take-off, turn and
        /// footstep checks read it, and the physics state is stored last so the next frame can
        /// detect transitions.
        /// </summary>
        public void Update()
        {
            if (!mInited || mIsDead) return;

            var velocity = mPawnBase.GetVelocity();
            velocity.y = 0;

            float speed = velocity.magnitude;
            int moveStateIndex = (byte) mMoveParam.moveState;
            // Eases toward the target by deltaTime*10 of the gap per frame, about 17% at 60 fps.
            // Example: speed 1.0 targets 0.5, so a weight of 0 reaches about 0.08 after one frame.
            mIdleWeight = Mathf.Lerp(mIdleWeight,
                Mathf.InverseLerp(minWalkSpeed[moveStateIndex], maxIdleSpeed[moveStateIndex], speed),
                Time.deltaTime*10f);
            // Without an idle clip for the current state, the rest of Update is skipped, including
            // the last-state bookkeeping.
            if (mIdleAnims[moveStateIndex] != null)
            {
                mAnimation[mIdleAnims[moveStateIndex].name].weight = mIdleWeight;
            }
            else
            {
                return;
            }

            // A change from kPS_On to kPS_Ground restarts the take-off clip at full weight with
            // StopAll; OnAnimEnd then chains it to fly idle.
            if (mMoveParam.phyState == PhysicsState.kPS_Ground && mLastPhyState == PhysicsState.kPS_On)
            {
                // take off
                if (mTakeOffAnim != null)
                {
                    mAnimation[mTakeOffAnim.name].weight = 1;
                    mAnimation.Stop(mTakeOffAnim.name);
                    mAnimation.Play(mTakeOffAnim.name, PlayMode.StopAll);
                }
                else
                {
                    Debug.LogError("mTakeOffAnim is null");
                }
            }
            else if (mMoveParam.phyState == PhysicsState.kPS_On && mLastPhyState == PhysicsState.kPS_Ground)
            {
                // land
                if (mTakeOffAnim != null)
                {
                    // The reverse change drops take-off back to the idle weight, cross-fades the
                    // land clip and plays the land sound for player pawns.
                    mAnimation[mTakeOffAnim.name].weight = mIdleWeight;
                    mAnimation.Stop(mTakeOffAnim.name);
                }
                else
                {
                    Debug.LogError("mTakeOffAnim is null");
                }

                if (mLandAnim != null)
                {
                    mAnimation[mLandAnim.name].weight = 1;
                    mAnimation.CrossFade(mLandAnim.name);
                }
                else
                {
                    Debug.LogError("mlandAnim is null");
                }
                mAngle = 270;

                if (mPawnBase is NetGame.Player.NetPlayerPawnBase)
                {
                    if (mAnimEventHandler != null)
                    {
                        mAnimEventHandler.PlayPlayerSound(SoundType.SOUND_TYPE_LAND);
                    }
                }
            }
            // Reset each frame, so the root yaw eases back to 0 unless a movement entry with an
            // Angle is chosen below.
            moveTargetAngle = 0;
            // Below 0.1 units/s the state's idle clip is cross-faded in; the check above has
            // already ensured it is not null.
            if (speed < 0.1f)
            {
                mAnimation.CrossFade(mIdleAnims[moveStateIndex].name);
            }
            else
            {
                mLocalVelocity = mPawnBase.Transform.InverseTransformDirection(velocity);
                mLocalVelocity.y = 0;
                mLocalVelocity = mLocalVelocity.normalized;

                float maxAngle = 0;
                mBestAnimation = null;
                // Picks the entry whose direction has the largest dot product with the unit local
                // velocity; only positive scores count. Example: local (0.71,0,0.71) scores 1
                // against the forward-right diagonal and 0.71 against forward, so the forward clip
                // plays with Angle 45.
                for (int i = 0; i < 8; ++i)
                {
                    MoveAnimation anim = mMoveAnims[((int)mMoveParam.moveState) * 8 + i];
                    float angle = Vector3.Dot(mLocalVelocity, anim.Velocity);
                    if (angle > maxAngle)
                    {
                        if (anim.Clip != null)
                        {
                            maxAngle = angle;
                            mBestAnimation = anim;
                        }
                    }
                }
                if (mBestAnimation != null)
                {
                    if (mBestAnimation.Clip != null)
                    {
                        // Playback rate is actual speed over the clip's reference distance: speed
                        // 3 with distance 1.5 plays at twice normal rate.
                        mAnimation[mBestAnimation.Clip.name].speed = speed/mBestAnimation.AnimMoveDistance;

						mAnimation[mBestAnimation.Clip.name].wrapMode = (mBestAnimation.IsLoop ? WrapMode.Loop : WrapMode.Once);

                        mAnimation.CrossFade(mBestAnimation.Clip.name);

                        moveTargetAngle = mBestAnimation.Angle;
                    }
                }
            }

            // Turn clips are considered only outside kST_Stand, while the idle weight is at least
            // 0.2 and the lower-body heading differs from its target.
            if (mMoveParam.moveState != CharMoveState.kST_Stand)
            {
                if (mLowerBodyForward != mLowerBodyForwardTarget)
                {
                    if (mIdleWeight >= 0.2f)
                    {
                        // Chooses the turn clip from the signed gap between the current and the
                        // target lower-body heading. Index 0 is used when the target lies to the
                        // left.
                        int index = (Mathf.DeltaAngle(HorizontalAngle(mLowerBodyForward), HorizontalAngle(mLowerBodyForwardTarget)) < 0.0f) ? 0 : 1;
                        if (mTurnAnims[index] != null)
                        {
                            // A playing land clip blocks the turn until its time passes 0.75 s.
                            if (mLandAnim == null || mAnimation.IsPlaying(mLandAnim.name) == false ||
                                mAnimation[mLandAnim.name].time > 0.75f)
                            {
                                mAnimation[mTurnAnims[index].name].weight = 1;
                                mAnimation.CrossFade(mTurnAnims[index].name);

                            }
                        }
                    }                  
                }
            }

            // Footsteps play for moving player pawns in kST_Stand on kPS_On. The interval
            // 0.55/speed shortens with speed: 0.5 s at speed 1.1, 0.1 s at 5.5.
            if (mBestAnimation != null)
            {
                if (mIdleWeight < 0.8f)
                {
                    if (speed > 0.05f)
                    {
                        if (mPawnBase is NetGame.Player.NetPlayerPawnBase)
                        {
                            if (mMoveParam.moveState == CharMoveState.kST_Stand &&
                                mMoveParam.phyState == PhysicsState.kPS_On)
                            {
                                if (Time.time > mLastFootstepTime + 0.55f/speed)
                                {
                                    if (mAnimEventHandler != null)
                                    {
                                        mAnimEventHandler.PlayPlayerSound(SoundType.SOUND_TYPE_RUN);
                                    }
                                    mLastFootstepTime = Time.time;
                                }
                            }
                        }

                    }
                }
            }
            mLastPhyState = mMoveParam.phyState;
            mLastMoveState = mMoveParam.moveState;
        }

        /// <summary>
        /// Runs after the animation pose is evaluated, so the bone rotations written here adjust
        /// this frame's sampled pose.
        /// </summary>
        public void LateUpdate()
        {
            if (!mInited || mIsDead) return;

            float speed = mPawnBase.GetVelocity().magnitude;
            int moveStateIndex = (byte) mMoveParam.moveState;
            // Same mapping as Update's idle target, but on full speed including the vertical part.
            // A value below 0.2 means speed above 1.3 with the default tables.
            float tempSpeed = Mathf.InverseLerp(minWalkSpeed[moveStateIndex], maxIdleSpeed[moveStateIndex], speed);

          
            if (tempSpeed < 0.2f && mPawnBase.MoveParam.phyState == PhysicsState.kPS_On)
            {
                Vector3 angle = Vector3.zero;
                // Sums the directions of this state's entries that carry weight and point along
                // mLocalVelocity, giving the heading the blended clips imply.
                foreach (MoveAnimation anim in mMoveAnims)
                {
                    if (anim == null || anim.Clip == null || anim.State != mMoveParam.moveState)
                    {
                        continue;
                    }
                    if (mAnimation[anim.Clip.name].weight == 0)
                    {
                        continue;
                    }
                    if (Vector3.Dot(anim.Velocity, mLocalVelocity) <= 0)
                    {
                        continue;
                    }
                    angle += anim.Velocity;
                }
                // Signed gap between that implied heading, turned into world space, and the true
                // velocity heading; values above 45 are capped, negative ones are not.
                float deltaAngle = Mathf.DeltaAngle(HorizontalAngle(mPawnBase.Transform.rotation * angle),
                    HorizontalAngle(mVelocity));
                if (deltaAngle > 45)
                {
                    deltaAngle = 45;
                }
                float diffDeltaAngle = Mathf.Abs(mLowerBodyDeltaAngle - deltaAngle);
                // Gaps of 2 degrees or less are ignored to avoid jitter; larger ones are eased at
                // deltaTime*10 per frame.
                if (diffDeltaAngle > 2)
                {
                    mLowerBodyDeltaAngle = Mathf.LerpAngle(mLowerBodyDeltaAngle, deltaAngle,
                        Time.deltaTime*10f);
                }
            
                // The target follows the pawn's facing, and the lower-body heading is offset from
                // it by the eased angle.
                mLowerBodyForwardTarget = mPawnBase.Transform.forward;
                mLowerBodyForward = Quaternion.Euler(0, mLowerBodyDeltaAngle, 0)*mLowerBodyForwardTarget;
            }
            else
            {
                // When slow or not on kPS_On, the lower body swings back toward its target.
                // deltaTime*1000 radians per frame covers any gap in a single frame at usual frame
                // rates.
                mLowerBodyForward = Vector3.RotateTowards(mLowerBodyForward, mLowerBodyForwardTarget,
                    Time.deltaTime*500f*2, 0f);
                mLowerBodyDeltaAngle = Mathf.DeltaAngle(HorizontalAngle(mPawnBase.Transform.forward),
                    HorizontalAngle(mLowerBodyForward));
                if (mLowerBodyDeltaAngle > 45)
                {
                    mLowerBodyDeltaAngle = 45;
                }
                // Beyond 15 degrees off the pawn's facing, the target resets to the facing;
                // outside kST_Stand, Update then sees a mismatch and may play a turn clip.
                if (Mathf.Abs(mLowerBodyDeltaAngle) > 15)
                {
                    mLowerBodyForwardTarget = mPawnBase.Transform.forward;
                }
            }

            // Steps moveDirectionAngle toward moveTargetAngle by moveSmoothAngleSpeed*deltaTime
            // without overshooting; from 0 to 45 at 180 degrees/s and 50 fps it gains 3.6 degrees
            // a frame. When the two are equal, the step goes down and is clamped straight back.
            int dirSign = (moveTargetAngle > moveDirectionAngle) ? 1 : -1;
            moveDirectionAngle += dirSign*moveSmoothAngleSpeed*Time.deltaTime;
            if (dirSign < 0 && moveDirectionAngle < moveTargetAngle)
            {
                moveDirectionAngle = moveTargetAngle;
            }
            else if (dirSign > 0 && moveDirectionAngle > moveTargetAngle)
            {
                moveDirectionAngle = moveTargetAngle;
            }

            Quaternion rootAdjust = Quaternion.Euler(0, moveDirectionAngle, 0);
            if (mRootBone != null)
            {
                // Applied after sampling, this yaw turns the legs toward a diagonal while the clip
                // itself is a straight forward or back cycle.
                mRootBone.rotation = rootAdjust*mRootBone.rotation;
            }

            float pitch = mMoveParam.Pitch;
            
            var player = mPawnBase as NetGame.Player.NetPlayerPawnBase;
            // 俯仰角消除抖动
            if (player != null)
            {
                // Pitch within 0.05 of zero is pushed out to ±0.05, so 0 becomes 0.05 and -0.01
                // becomes -0.05.
                if ((pitch >= 0) && (pitch < 0.05f))
                {
                    pitch = 0.05f;
                }
                else if ((pitch < 0) && (pitch > -0.05f))
                {
                    pitch = -0.05f;
                }
            }
            
            Quaternion headAdjust = Quaternion.Euler(0, 0, pitch);
            
			// Undoing rootAdjust removes the yaw the upper body inherited from the root, so only
			// the legs follow the diagonal, and the inverse head rotation applies the pitch about
			// local Z.
			if (mUpperBodyBone != null)
            {
                //改成正常动画情况下绕着root z轴俯仰 而不是世界空间绕着Head位置的Z轴的俯仰-因为改成根空间角色头部的俯仰变为根空间动画一致运动俯仰 而不会因为角色脚部动画影响头部俯仰 导致俯仰导致角色不真实运动
                //上半身锁定
                mUpperBodyBone.rotation = Quaternion.Inverse(rootAdjust) * mUpperBodyBone.rotation * Quaternion.Inverse(headAdjust);
            }
        }


        // 0 forward -180 backward -90 left 90 right
        public static float HorizontalAngle(Vector3 direction)
        {
            // Example: (1,0,0) gives 90, (-1,0,0) gives -90, (0,0,-1) gives 180, and a zero vector
            // gives 0.
            return Mathf.Atan2(direction.x, direction.z)*Mathf.Rad2Deg;
        }

        /// <summary>
        /// One directional movement entry: its clip, travel direction in pawn space, root yaw while
        /// it plays, reference distance for playback rate, and wrap mode.
        /// </summary>
        public class MoveAnimation
        {
            public CharMoveState State = CharMoveState.kST_Stand;
            public AnimationClip Clip = null;
            public Vector3 Velocity = Vector3.zero;
            public float Angle = 0;
            public float AnimMoveDistance = 0;
            public bool IsLoop = false;

            /// <summary>
            /// Flattens and normalises Velocity so Update's dot-product scoring compares directions
            /// only; (1,0,1) becomes (0.71,0,0.71). AnimationSetup calls it only for entries that
            /// have a clip.
            /// </summary>
            public void Init()
            {
                Velocity.y = 0;
                Velocity = Velocity.normalized;
            }
        }
    }
}
