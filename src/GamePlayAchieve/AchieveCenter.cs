/*
 * Tracks the gameplay achievements for the star slots of one level run, pairing each slot with an
 * achievement id, a live achievement object and an already-owned flag. Init fills the slots from
 * the level's table row and the character's saved star bits, Start and Tick pass calls on to each
 * live achievement while the center is working, and Settle records the run's result and finishes
 * them all. Calls are expected in the order Init, Start, Tick each frame, Settle, Unint.
 * GetAchieveState merges the owned flag, the achievement's own result and the run's success into
 * one state per slot.
 */
using UnityEngine;
using GameBase;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class AchieveCenter
    {
        /// <summary>
        /// 玩法成就状态
        /// </summary>
        public enum AchieveState
        {
            /// <summary>
            /// 无效状态(没有成就)
            /// </summary>
            Invalid,

            /// <summary>
            /// 已拥有成就
            /// </summary>
            OwnedAchieved,

            /// <summary>
            /// 这次玩法忽略结算过程的已完成成就(目前是在中立关卡结算时如果玩法成功则不结算掉这次的成就，下次玩法对这次的成就是OwnedAchieved状态)
            /// </summary>
            IgnoreSettleAchieved,

            /// <summary>
            /// 这次玩法结算过程达成的成就
            /// </summary>
            SettleAchieved,

            /// <summary>
            /// 玩法失败
            /// </summary>
            Failed,

            /// <summary>
            /// 玩法进行中
            /// </summary>
            Pending,
        }

        /// <summary>
        /// 工作状态(为false时玩法中常规成就会忽略，结算后成就才会生效)
        /// </summary>
        private bool mWorking;

        /// <summary>
        /// False for main-line levels and after Settle, so Start and Tick do nothing then.
        /// </summary>
        public bool Working
        {
            get { return mWorking; }
        }

        /// <summary>
        /// 玩法是否成功(成就的结算状态为成功且玩法成功才能获得成就)
        /// </summary>
        private bool mGamePlaySucceed;

        /// <summary>
        /// Each array holds one slot per star position, indexed by the integer value of
        /// AchievePos; all three are indexed in step.
        /// </summary>
        private int[] mAchieveIds = new int[Global.ConstAchieveCountMaxInGamePlay];
        /// <summary>
        /// A slot stays null when its star is already owned or its id cannot be generated, so every
        /// loop over this array checks for null.
        /// </summary>
        private BaseAchieve[] mAchieves = new BaseAchieve[Global.ConstAchieveCountMaxInGamePlay];
        /// <summary>
        /// True when the saved star bits already mark this slot as earned; GetAchieveState checks
        /// it before anything else.
        /// </summary>
        private bool[] mInitStates = new bool[Global.ConstAchieveCountMaxInGamePlay];

        public void Init(GamePlay gamePlay)
        {
            // Level info comes from the shared GamePlay instance, while the character id comes
            // from the passed gamePlay.
            GamePlay instance = GamePlay.Instance;
            if (instance == null)
            {
                Debug.LogError("GameplayAchieve--->GamePlay should be only in playing mode!");
                return;
            }

            int outlandId = instance.OutlandInfo.Id;
            EOutlandType outlanType = instance.OutlandInfo.OutlandType;
            if (outlanType == EOutlandType.Main) // 主线副本不使用玩法成就
            {
                // Main-line levels clear all three slot arrays, so every slot reports Invalid and
                // Start, Tick and Settle have no achievements to drive.
                mWorking = false;
                mGamePlaySucceed = false;
                for (int i = 0; i < mAchieves.Length; ++i)
                {
                    mAchieveIds[i] = 0;
                    mInitStates[i] = false;
                    mAchieves[i] = null;
                }
            }
            else
            {
                mWorking = true;
                mGamePlaySucceed = true;

                byte singleStarInitBits = 0;
                // With no character data the bits stay 0, so every slot counts as not yet owned
                // and gets an achievement generated.
                var curArchiveInfo = GameContext.LoadCharacterData(gamePlay.BaseInfo.MainCid);
                if (curArchiveInfo != null)
                    singleStarInitBits = curArchiveInfo.GetSeverDataContainer().GetOutlandStarBits(outlandId);

                OutlandData curOutlandData = Outland.Instance.GetOutlandDataById(outlandId);
                for (int i = 0; i < mAchieves.Length; ++i)
                {
                    mAchieveIds[i] = curOutlandData.AchieveIds[i];
                    // Bit i of the saved byte marks slot i as owned; for example bits 0b101 mark
                    // slots 0 and 2 as owned, so only slot 1 gets a live achievement.
                    mInitStates[i] = (((1 << i) & singleStarInitBits) > 0);
                    // 已经完成成就不重复初始化
                    if (!mInitStates[i])
                        mAchieves[i] = BaseAchieve.Generate(gamePlay, curOutlandData.AchieveIds[i], (AchievePos)i);
                }
            }
        }

        /// <summary>
        /// Called on teardown; each achievement's Uinit only ends ones still working and sends no
        /// finish event.
        /// </summary>
        public void Unint()
        {
            foreach (var achieve in mAchieves)
            {
                if (achieve != null)
                    achieve.Uinit();
            }
        }

        public void Start()
        {
            if (!mWorking)
                return;

            foreach (var achieve in mAchieves)
            {
                if(achieve != null)
                    achieve.Start();
            }

            // Opens the star panel only when the center is working.
            BehaviourLocator<StarsPanel, UISystem.StarsBhvr>.GetInstance().OpenWindow();
        }

        public void Tick()
        {
            if (!mWorking)
                return;

            foreach (var achieve in mAchieves)
            {
                if(achieve != null)
                    achieve.Tick();
            }
        }

        public void Settle(bool succed)
        {
            // The success flag is stored before the achievements finish, so a state query made
            // during their finish events already sees the run's result.
            mGamePlaySucceed = succed;
            mWorking = false;
            foreach (var achieve in mAchieves)
            {
                if (achieve != null)
                    achieve.Finish(BaseAchieve.AchieveFinishType.GamePlaySettle);
            }
        }

        public bool IsAchieved(AchievePos pos)
        {
            var tmpState = GetAchieveState(pos);
            // IgnoreSettleAchieved is not counted, so a slot earned in a run that did not succeed
            // reads as not achieved.
            return ((tmpState == AchieveState.OwnedAchieved) || (tmpState == AchieveState.SettleAchieved));
        }

        public string GetAchieveText(AchievePos pos)
        {
            int posId = (int)pos;
            if ((posId < 0) || (posId >= mAchieveIds.Length))
                return string.Empty;

            // Id 0 marks an empty slot in the level table. Ids are read instead of achievement
            // objects, so owned slots with a null object still get their text.
            if (mAchieveIds[posId] == 0)
                return string.Empty;

            var staticAchieveData = CSVData.GamePlayAchieve.Instance.GetAchieveDataById(mAchieveIds[posId]);
            if (staticAchieveData == null)
                return string.Empty;

            return staticAchieveData.Intro;
        }

        public AchieveState GetAchieveState(AchievePos pos)
        {
            int posId = (int)pos;
            if ((posId < 0) || (posId >= mAchieves.Length))
                return AchieveState.Invalid;

            // An owned star wins over any result from this run.
            if (mInitStates[posId])
                return AchieveState.OwnedAchieved;

            if (mAchieves[posId] == null)
                return AchieveState.Invalid;
            // An achievement reports Achieved or Failed only after it stops working, so while it
            // runs the checks fall through to Pending.
            if (mAchieves[posId].Achieved && !mGamePlaySucceed)
                return AchieveState.IgnoreSettleAchieved;
            if (mAchieves[posId].Achieved && mGamePlaySucceed)
                return AchieveState.SettleAchieved;

            if (mAchieves[posId].Failed)
                return AchieveState.Failed;

            return AchieveState.Pending;
        }
    }
}
