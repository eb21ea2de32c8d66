/*
 * Base for one gameplay achievement, built from the achievement table by Generate, which picks the
 * subclass from the id and then lets it read its own columns. Start sets it working, Tick reaches
 * the subclass only while working, and SetAchieved or Finish ends it once, firing the finish event
 * for its slot. Subclasses hook in through LoadStaticData, OnStart, OnTick and OnFinish.
 */
using System;
using UnityEngine;
using GameBase;
using CSVData;
using Gameplay;

namespace GamePlayAchieve
{
    public class BaseAchieve
    {
        public enum AchieveFinishType
        {
            /// <summary>
            /// 本身逻辑造成结束
            /// </summary>
            LogicFinish,

            /// <summary>
            /// 玩法结算
            /// </summary>
            GamePlaySettle,

            /// <summary>
            /// 玩法结束的(中间退出等)
            /// </summary>
            GamePlayDestroy,
        }

        protected GamePlay mGamePlay;
        protected int mAchieveId;
        protected GamePlayAchieveType mAchieveType;
        private bool mWorking;
        private bool mAchieved;
        private string mIntro = string.Empty;
        private AchievePos mPos;

        public static BaseAchieve Generate(GamePlay gamePlay, int achieveId, AchievePos pos)
        {
            if (achieveId <= 0)
                return null;

            var at = CSVTableBundle.Load("GamePlay_Achieve");
            if (!at.IsExistKey(achieveId))
                return null;

            // The type is the id shifted right by 12 bits, so ids 0x2000 to 0x2FFF (8192 to
            // 8191+4096) all give type 2 and the low 12 bits only tell rows apart.
            var type = (GamePlayAchieveType)(achieveId >> 12);
            if (type <= GamePlayAchieveType.Invalid || type >= GamePlayAchieveType.EndEnum)
                return null;

            // The enum name is used as the class name inside the GamePlayAchieve namespace, so
            // each enum value must match a subclass of the same name.
            string typeName = "GamePlayAchieve." + type.ToString();
            var achieve = Activator.CreateInstance(Type.GetType(typeName)) as BaseAchieve;

            if (achieve != null)
            {
                achieve.mGamePlay = gamePlay;
                achieve.mAchieveId = achieveId;
                achieve.mAchieveType = type;
                achieve.mIntro = at[achieveId]["intro"];
                achieve.mPos = pos;

                achieve.LoadStaticData(at);
            }

            return achieve;
        }

        protected bool Working { get { return mWorking; } }

        /// <summary>
        /// Achieved and Failed are both false while working; once stopped, exactly one of them is
        /// true.
        /// </summary>
        public bool Achieved { get { return mAchieved && !mWorking; }}

        public bool Failed { get { return !mAchieved && !mWorking; } }

        public string Intro { get { return mIntro; } }

        public AchievePos Pos { get {return mPos;} }

        public void Start()
        {
            mWorking = true;
            OnStart();
        }

        public void Tick()
        {
            if (!mWorking)
                return;

            OnTick();
        }

        /// <summary>
        /// With finish false the result is only recorded and the achievement keeps running.
        /// </summary>
        public void SetAchieved(bool achieved, bool finish)
        {
            mAchieved = achieved;
            if (finish)
                Finish(AchieveFinishType.LogicFinish);
        }

        public void Finish(AchieveFinishType type)
        {
            // This guard makes Finish run once; subclasses that call SetAchieved(true, true)
            // inside OnFinish reach here again and return, because working was cleared first.
            if (!mWorking)
                return;

            mWorking = false;

            // 处理成就完成的通知
            OnFinish(type);
            // 发送成就完成通知
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnAchieveFinish>(mPos);
        }

        /// <summary>
        /// AchieveCenter析构时由它触发，不需要发通知
        /// </summary>
        public void Uinit()
        {
            // Only a still-working achievement gets its OnFinish, with GamePlayDestroy.
            if (!mWorking)
                return;

            mWorking = false;
            OnFinish(AchieveFinishType.GamePlayDestroy);
        }

        #region Virtual Methods
        protected virtual void LoadStaticData(CSVTable at)
        {
        }
        protected virtual void OnStart()
        {
        }
        protected virtual void OnTick()
        {
        }
        protected virtual void OnFinish(AchieveFinishType type)
        {
        }
        #endregion
    }
}
