/*
 * Implements an instant-hit fire mode. The constructor-free setup in LoadConfig copies per-pose
 * spread, recoil and crosshair tables from PropertyStatic; until it runs, those tables hold zeros.
 * DoFireEffect fires one randomized ray through FireTrace and CalcDamage. It then either applies
 * recoil through KickBack or schedules a burst, which ModeTick finishes by calling FireRemaining
 * whenever mBurstShotTime is due. ShotsFired is the shared state: it drives recoil growth in
 * KickBack and spread in CalcAccuracy, and ModeTick lowers it again after the trigger is released.
 * mPunchAngle bends every later shot and the instigator's view until DecayPunchAngle eases it back
 * to zero.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using NetGame;
using GameWeapon;
using NetGame.Damage;
using NetGame.Player;
using NetGame.WeaponApp;
using PawnState = ShareCode.AC.PawnPoseState;

namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// <para>即击效果武器模式的基类，处理后坐力、散射、准星、点射和子弹伤害计算。</para>
    /// </summary>
    public class NetWeapFireInstant : NetWeapFire
    {
        /// <summary>
        /// Passed unchanged into every DamageInfo that CalcDamage builds.
        /// </summary>
        protected DamageSponsorType mDmgSponsorType;        // 伤害来源类型
        protected float mInitialAccuracy;                // 初始精度
        protected float mAccuracyDivisor;                // 精度除数项
        protected float mAccuracyOffset;                    // 精度偏移
        protected float mMaxAccuracy;                    // 最大精度
        protected float mMinAccuracy;                    // 最小精度
        /// <summary>
        /// Flipped only as 1 - value, so it stays 0 or 1 as long as it starts at 0 or 1.
        /// </summary>
        protected int mCurPunchDir;                    // 当前视尖上移方向(0表示左上移，1表示右上移)
        /// <summary>
        /// x holds the negated vertical recoil, because KickBack flips its sign, and y holds the
        /// lateral drift. GetViewDirection receives it on every shot, so recoil bends the bullet
        /// direction as well as the view.
        /// </summary>
        protected Vector3 mPunchAngle;            // 视线偏移角度

        private float mCrosshairMaxSpread;//准星最大散射大小
        private float mCrosshairMinSpread;//准星最小散射大小
        private float mCrosshairMaxLength;//准星最大长度大小
        private float mCrosshairMinLength;//准星最小长度大小

        private float mCrosshairRaiseFactor;//准星散射增加系数
        private float mCrosshairDecayFactor;//准星散射消失系数

        /// <summary>
        /// Fire budget set to mCrosshairMaxSpread on each shot and drained in CalcCrosshairLength;
        /// while it is positive, the crosshair keeps widening.
        /// </summary>
        private float mCrosshairSpreadFire;//射击时准星散射度
        /// <summary>
        /// Same drain-while-positive budget as the spread field, but for crosshair length.
        /// </summary>
        private float mCrosshairLengthFire;//射击时准星长度

        protected bool mTrailCreateIfNotEnough;//子弹轨迹是否在不足时自动创建

        /// <summary>
        /// Zero or less disables burst mode (see IsBurstMode in LoadConfig).
        /// </summary>
        protected int mBurstShotsCount;             //每轮点射射击次数
        /// <summary>
        /// Used as shots per second: the next burst bullet is scheduled 1 / interval seconds later,
        /// so a value of 10 gives 0.1 s.
        /// </summary>
        protected float mBurstShootInterval;        //每轮点射射击时间间隔
        /// <summary>
        /// Reset to 0 after the first bullet in DoFireEffect, so it counts only the bullets fired
        /// by FireRemaining.
        /// </summary>
        protected int mBurstShotsFired;             //每轮已发射次数
        /// <summary>
        /// 上下左右各状态下散射的随机范围
        /// 0:站  1.走  2.跳  3.蹲
        /// </summary>
        protected float[] mSpreadOffset = new float[4];
        /// <summary>
        /// 上下左右各状态下散射的随机放大系数
        /// 0:站  1.走  2.跳  3.蹲
        /// </summary>
        protected float[] mSpreadFactor = new float[4];
        
        /// <summary>
        /// 上下左右各状态下最大散射
        /// 0:站  1.走  2.跳  3.蹲
        /// </summary>
        protected float[] mSpreadMax = new float[4];

        /// <summary>
        /// 武器后坐力参数
        /// </summary>
        public struct KickBackParam
        {
            public float UpBase;
            public float UpModifier;
            public float UpMax;
            public float UpMaxView;
            public float LateralBase;
            public float LateralModifier;
            public float LateralMax;
            public float LateralMaxView;
            /// <summary>
            /// One-in-N chance per roll of swapping the lateral recoil direction; a value of 0 or
            /// less means the direction is never swapped.
            /// </summary>
            public int ChangeDirProb;
        }

        /// <summary>
        /// 武器后坐力参数
        /// (0:站  1.走  2.跳  3.蹲)
        /// </summary>
        protected KickBackParam[] mKickBackParam = new KickBackParam[4];

        /// <summary>
        /// Multiplies the Lerp parameter in DecayPunchAngle; larger values reach zero sooner.
        /// </summary>
        protected float mPunchAngleDecaySpeed = 20f;   // 视线偏移恢复速度系数
        /// <summary>
        /// Written by KickBack at each kick; DecayPunchAngle skips decay while it is still 0.
        /// </summary>
        protected float mPunchAngleDecayTime = 0.0f;   // 视线偏移的最后起始时间
        
        /// <summary>
        /// 准星度恒定值  0:站  1.走  2.跳  3.蹲
        /// </summary>
        private float[] mCrosshairConstantSpread = new float[4];

        protected float mTrailSpeed = 0f;//子弹轨迹运动速度
        protected float mTrailRange = 0f;//子弹射程

        /// <summary>
        /// 0 means no burst is pending. A positive value is the time of the next burst bullet.
        /// While it is set, ModeTick runs only FireRemaining, and DoFireEffect returns at once.
        /// </summary>
        protected float mBurstShotTime=0f;//下发射击的时间（射速大于射击间隙时，用此来计算开枪时间）

        /// <summary>
        /// 计算当前散射度
        /// </summary>
        protected float FireSpread { get; set; }//当前环境下的散射度

        private bool IsDelayFire { get; set; }      // 是否要延迟开火
        /// <summary>
        /// Time at which ModeTick may next lower ShotsFired by one.
        /// </summary>
        private float ShotsFiredDecreaseTime { get; set; } // 射击计数开始减小的时间

        /// <summary>
        /// 标记武器是否开启了点射功能
        /// </summary>
        public bool IsBurstMode { get; set; }

        /// <summary>
        /// 单个子弹的伤害.
        /// <para>从发射模式属性获取</para>
        /// </summary>
        public virtual float DamagePerBullet
        {
            // Starting damage of each ray in CalcDamage, before falloff and surface factors.
            get { return PropertyStatic.Damage; }
        }

        public override void LoadConfig()
        {
            base.LoadConfig();

            // The casts to int drop fractions, so a configured 2.7 is stored as 2.0.
            mInitialAccuracy = (int)PropertyStatic.S_InitialAccuracy;       // 初始精度是发射模式属性
            mAccuracyDivisor = (int)PropertyStatic.S_AccuracyDivisor;       // 精度除数项是发射模式属性
            mAccuracyOffset = (int)PropertyStatic.S_AccuracyOffset;         // 精度偏移是发射模式属性
            mMaxAccuracy = (int)PropertyStatic.S_MaxAccuracy;               // 最大精度是发射模式属性
            mMinAccuracy = (int)PropertyStatic.S_MinAccuracy;               // 最小精度是发射模式属性
            // Pose values are used directly as array indices. Every per-pose array has four slots,
            // so GetPawnState must return 0 to 3.
            int state = (int)PawnState.Stand;
            this.mSpreadOffset[state] = PropertyStatic.S_Stand_SpreadOffset;
            this.mSpreadFactor[state] = PropertyStatic.S_Stand_SpreadFactor;
            this.mSpreadMax[state] = PropertyStatic.S_Stand_SpreadMax;
            state = (int)PawnState.Walk;
            this.mSpreadOffset[state] = PropertyStatic.S_Walk_SpreadOffset;
            this.mSpreadFactor[state] = PropertyStatic.S_Walk_SpreadFactor;
            this.mSpreadMax[state] = PropertyStatic.S_Walk_SpreadMax;
            state = (int)PawnState.Jump;
            this.mSpreadOffset[state] = PropertyStatic.S_Jump_SpreadOffset;
            this.mSpreadFactor[state] = PropertyStatic.S_Jump_SpreadFactor;
            this.mSpreadMax[state] = PropertyStatic.S_Jump_SpreadMax;
            state = (int)PawnState.Crouch;
            this.mSpreadOffset[state] = PropertyStatic.S_Crouch_SpreadOffset;
            this.mSpreadFactor[state] = PropertyStatic.S_Crouch_SpreadFactor;
            this.mSpreadMax[state] = PropertyStatic.S_Crouch_SpreadMax;
            /*添加后坐力参数配置*/
            state = (int)PawnState.Stand;
            mKickBackParam[state].UpBase = PropertyStatic.B_Stand_UpBase;
            mKickBackParam[state].LateralBase = PropertyStatic.B_Stand_LateralBase;
            mKickBackParam[state].UpModifier = PropertyStatic.B_Stand_UpModifier;
            mKickBackParam[state].LateralModifier = PropertyStatic.B_Stand_LateralModifier;
            mKickBackParam[state].UpMax = PropertyStatic.B_Stand_UpMax;
            mKickBackParam[state].UpMaxView = PropertyStatic.B_Stand_UpMaxView;
            mKickBackParam[state].LateralMax = PropertyStatic.B_Stand_LateralMax;
            mKickBackParam[state].LateralMaxView = PropertyStatic.B_Stand_LateralMaxView;
            mKickBackParam[state].ChangeDirProb = (int)PropertyStatic.B_Stand_ChangeDirProb;
            state = (int)PawnState.Walk;
            mKickBackParam[state].UpBase = PropertyStatic.B_Walk_UpBase;
            mKickBackParam[state].LateralBase = PropertyStatic.B_Walk_LateralBase;
            mKickBackParam[state].UpModifier = PropertyStatic.B_Walk_UpModifier;
            mKickBackParam[state].LateralModifier = PropertyStatic.B_Walk_LateralModifier;
            mKickBackParam[state].UpMax = PropertyStatic.B_Walk_UpMax;
            mKickBackParam[state].UpMaxView = PropertyStatic.B_Walk_UpMaxView;
            mKickBackParam[state].LateralMax = PropertyStatic.B_Walk_LateralMax;
            mKickBackParam[state].LateralMaxView = PropertyStatic.B_Walk_LateralMaxView;
            mKickBackParam[state].ChangeDirProb = (int)PropertyStatic.B_Walk_ChangeDirProb;
            state = (int)PawnState.Jump;
            mKickBackParam[state].UpBase = PropertyStatic.B_Jump_UpBase;
            mKickBackParam[state].LateralBase = PropertyStatic.B_Jump_LateralBase;
            mKickBackParam[state].UpModifier = PropertyStatic.B_Jump_UpModifier;
            mKickBackParam[state].LateralModifier = PropertyStatic.B_Jump_LateralModifier;
            mKickBackParam[state].UpMax = PropertyStatic.B_Jump_UpMax;
            mKickBackParam[state].UpMaxView = PropertyStatic.B_Jump_UpMaxView;
            mKickBackParam[state].LateralMax = PropertyStatic.B_Jump_LateralMax;
            mKickBackParam[state].LateralMaxView = PropertyStatic.B_Jump_LateralMaxView;
            mKickBackParam[state].ChangeDirProb = (int)PropertyStatic.B_Jump_ChangeDirProb;
            state = (int)PawnState.Crouch;
            mKickBackParam[state].UpBase = PropertyStatic.B_Crouch_UpBase;
            mKickBackParam[state].LateralBase = PropertyStatic.B_Crouch_LateralBase;
            mKickBackParam[state].UpModifier = PropertyStatic.B_Crouch_UpModifier;
            mKickBackParam[state].LateralModifier = PropertyStatic.B_Crouch_LateralModifier;
            mKickBackParam[state].UpMax = PropertyStatic.B_Crouch_UpMax;
            mKickBackParam[state].UpMaxView = PropertyStatic.B_Crouch_UpMaxView;
            mKickBackParam[state].LateralMax = PropertyStatic.B_Crouch_LateralMax;
            mKickBackParam[state].LateralMaxView = PropertyStatic.B_Crouch_LateralMaxView;
            mKickBackParam[state].ChangeDirProb = (int)PropertyStatic.B_Crouch_ChangeDirProb;
            // Replaces the field's default of 20 with the configured decay speed.
            mPunchAngleDecaySpeed = PropertyStatic.PunchAngleDecaySpeed;

            mCrosshairMaxSpread =PropertyStatic.C_CrossHairMaxSpread;
            mCrosshairMinSpread =PropertyStatic.C_CrossHairMinSpread;
            mCrosshairMaxLength = PropertyStatic.C_CrossHairMaxLength;
            mCrosshairMinLength = PropertyStatic.C_CrossHairMinLength;

            mCrosshairRaiseFactor = PropertyStatic.C_CrossHairRaise;
            mCrosshairDecayFactor = PropertyStatic.C_CrossHairDecay;

            state = (int)PawnState.Stand;
            mCrosshairConstantSpread[state] = PropertyStatic.C_Stand_CrossHairSpread;
            state = (int)PawnState.Walk;
            mCrosshairConstantSpread[state] = PropertyStatic.C_Walk_CrossHairSpread;
            state = (int)PawnState.Jump;
            mCrosshairConstantSpread[state] = PropertyStatic.C_Jump_CrossHairSpread;
            state = (int)PawnState.Crouch;
            mCrosshairConstantSpread[state] = PropertyStatic.C_Crouch_CrossHairSpread;

            /**
             * 
             * 点射相关配置在原有基础上添加
             */
            mBurstShotsCount = PropertyStatic.BurstFireCount;
            mBurstShootInterval = PropertyStatic.BurstShootInterval;
            // Derived from the count, so burst mode is on exactly when at least one burst shot is
            // configured.
            IsBurstMode=mBurstShotsCount>0;
        }

        /// <summary>
        /// Clears only the delay flag and the punch angle. ShotsFired, mCurPunchDir and any pending
        /// mBurstShotTime are not touched here.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            IsDelayFire = false;
            mPunchAngle = new Vector3(0.0f, 0.0f, 0.0f);// 视线偏移角度
        }
        
        /// <summary>
        /// Clamps each axis to the current pose's view limits, keeping its sign, before handing the
        /// angle to the instigator. For example, x = -5 with UpMaxView = 3 becomes -3. z passes
        /// through unchanged.
        /// </summary>
        protected void SetPunchViewAngle(Vector3 angle)
        {
            int state = GetPawnState();
            // Absolute values are compared so that a negative limit in the config still acts as a
            // magnitude.
            float upMaxView = Mathf.Abs(angle.x);
            if (upMaxView > Mathf.Abs(mKickBackParam[state].UpMaxView))
                upMaxView = Mathf.Abs(mKickBackParam[state].UpMaxView);

            angle.x = angle.x > 0 ? upMaxView : - upMaxView;

            float lateralMaxView = Mathf.Abs(angle.y);
            if (lateralMaxView > Mathf.Abs(mKickBackParam[state].LateralMaxView))
                lateralMaxView = Mathf.Abs(mKickBackParam[state].LateralMaxView);

            angle.y = angle.y > 0 ? lateralMaxView : - lateralMaxView;

            Weapon.Instigator.PunchViewAngle = angle;
        }
        /* 添加后坐力变化
         * 后坐力属性变化是随着射击次数增加*/
        protected void KickBack()
        {
            // Recoil for the current pose, applied once per shot outside bursts and once at the
            // end of a burst.
            int state = GetPawnState();
            float changeUpProb;
            float changeSideProb;
            // The first shot of a string uses only the base values and may roll a direction flip,
            // so a new string can start drifting either way.
            if (this.ShotsFired == 0)
            {
                changeUpProb = mKickBackParam[state].UpBase;
                changeSideProb = mKickBackParam[state].LateralBase;
                if (this.mKickBackParam[state].ChangeDirProb > 0)
                {
                    if (this.Weapon.Instigator.RandGenerator.Next(0, mKickBackParam[state].ChangeDirProb) == 0)
                        mCurPunchDir = 1 - mCurPunchDir;
                }
            }
            else
            {
                // Recoil grows linearly with the shot count. For example, UpBase 1, UpModifier 0.2
                // and ShotsFired 5 give 1 + 5 * 0.2 = 2.
                changeUpProb = mKickBackParam[state].UpBase + ShotsFired * mKickBackParam[state].UpModifier;
                changeSideProb = mKickBackParam[state].LateralBase + ShotsFired * mKickBackParam[state].LateralModifier;
            }

            // change angle
            Vector3 curPunchAngle = mPunchAngle;
            curPunchAngle.x = -curPunchAngle.x;//计算时，单片机坐标y与Unity相反
            curPunchAngle.x += changeUpProb;//当前后坐力攻击y

            // Once vertical recoil is pinned at UpMax, further kicks go sideways using the growing
            // side value, clamped to ±LateralMax. Below UpMax, only LateralBase is added, with no
            // clamp.
            if (curPunchAngle.x >= this.mKickBackParam[state].UpMax)
            {
                curPunchAngle.x = this.mKickBackParam[state].UpMax;
                if (mCurPunchDir == 0)
                {
                    curPunchAngle.y -= changeSideProb;
                    /*调整后坐力水平方向的x轴限制。*/
                    curPunchAngle.y = Mathf.Clamp(curPunchAngle.y,
                        -this.mKickBackParam[state].LateralMax,
                        this.mKickBackParam[state].LateralMax);
                }
                else
                {
                    curPunchAngle.y += changeSideProb;
                    curPunchAngle.y = Mathf.Clamp(curPunchAngle.y,
                        -this.mKickBackParam[state].LateralMax,
                        this.mKickBackParam[state].LateralMax);
                }
                // 检查是否可以改变向左或向右抬枪(只有当达到水平后坐力极限时才能变换)
                if (Mathf.Abs(curPunchAngle.y) >= this.mKickBackParam[state].LateralMax)
                {
                    // Direction swaps are rolled only while lateral drift sits at its limit. For
                    // example, with LateralMax 2, y = 1.8 and a side step of 0.5 in direction 1, y
                    // reaches 2.3, is clamped to 2, and the roll happens.
                    if (this.mKickBackParam[state].ChangeDirProb > 0)
                    {
                        if (this.Weapon.Instigator.RandGenerator.Next(0, mKickBackParam[state].ChangeDirProb) == 0)
                            mCurPunchDir = 1 - mCurPunchDir;
                    }
                }
            }
            else//当y轴后坐力不为最大
            {
                // Direction 0 drifts y negative and direction 1 drifts it positive.
                if (mCurPunchDir == 0)
                {
                    curPunchAngle.y -= this.mKickBackParam[state].LateralBase;
                }
                else
                {
                    curPunchAngle.y += this.mKickBackParam[state].LateralBase;
                }
            }
            curPunchAngle.x= -curPunchAngle.x;
            mPunchAngle = curPunchAngle;
            // Stamps the kick time so that DecayPunchAngle waits before easing the angle back.
            mPunchAngleDecayTime = GetCurrentTime(); // 记录时间
            // The stored mPunchAngle stays unclamped; only the copy sent to the view is limited by
            // the *MaxView values.
            SetPunchViewAngle(mPunchAngle);
        }

        /// <summary>
        /// 逐渐减少视线偏移量
        /// </summary>
        protected void DecayPunchAngle()
        {
            // Decay starts 0.5 s after the last kick. With speed 20, the Lerp parameter reaches 1
            // at delta 0.05, so the angle is zero 0.55 s after the kick. Each tick also lerps from
            // the already reduced angle.
            float delta = ClockSource.RealtimeSinceStartup() - mPunchAngleDecayTime - 0.5f;

            if (mPunchAngle != Vector3.zero)
            {
                // A stamp of 0 means KickBack has not run yet, so there is nothing to decay from.
                if (mPunchAngleDecayTime > 0.00001f)
                {
                    if (delta > 0.0f)
                    {
                        mPunchAngle = Vector3.Lerp(mPunchAngle, Vector3.zero, (delta) * mPunchAngleDecaySpeed);
                        SetPunchViewAngle(mPunchAngle);
                    }
                }
            }
        }

        /// <summary>
        /// 计算精度.
        /// <para>float</para>
        /// </summary>
        /// <returns>精度</returns>
        protected virtual float CalcAccuracy()
        {
            // Returns the square of ShotsFired, so spread grows quadratically: 3 shots give 9.
            float accuracy = ShotsFired * ShotsFired;
            return accuracy;
        }

        /// <summary>
        /// Zeroes offset and factor for every pose, so CalcSpread then clamps 0 into [0, SpreadMax]
        /// and gives 0 whenever SpreadMax is non-negative. mSpreadMax is left as it is.
        /// </summary>
        public void ClearSpread()
        {
            for (int i = 0; i < mSpreadOffset.Length; ++i)
            {
                this.mSpreadOffset[i] = 0;
                this.mSpreadFactor[i] = 0;
            }
        }

        /// <summary>
        /// 计算散射度
        /// </summary>
        /// <param name="accuracy">精度</param>
        /// <returns></returns>
        protected virtual float CalcSpread(float accuracy)
        {
            int state = GetPawnState();
            // For example, offset 0.01, factor 0.002 and accuracy 9 give 0.028, which is then
            // limited to [0, SpreadMax] for the current pose.
            return Mathf.Clamp(mSpreadOffset[state] + mSpreadFactor[state] * accuracy,0f,mSpreadMax[state]);
        }

        public override void ModeTick()
        {
            // Read before base.ModeTick, so every comparison in this tick uses the same timestamp.
            float curTime = GetCurrentTime();

            base.ModeTick();
            // While a burst is pending, shot-count recovery and punch decay are both skipped, so
            // recoil does not relax mid-burst.
            if (mBurstShotTime > 0)
            {
                if (curTime > mBurstShotTime)
                {
                    FireRemaining();
                }
            }
            else
            {
                if (!IsFiring)// 未触发射击
                {
                    if (!IsFireOnRelease)
                    {
                        // On the first idle tick after a delayed fire, the string is rewarded:
                        // ShotsFired drops to 0 and the first decrement is set 0.08 s ahead.
                        if (IsDelayFire)// 延迟射击中
                        {
                            IsDelayFire = false;
                            // 奖励:停止射击后的下次射击降低后坐力，即射击瞬间ShotsFired会很小。
                            if (ShotsFired > 0)
                            {
                                ShotsFired = 0;
                            }
                            ShotsFiredDecreaseTime = curTime + 0.08f;
                        }

                        // After release, ShotsFired falls by one each time the timer passes. The
                        // next step is pushed 3 s ahead, so recovery after the first step is slow.
                        if (ShotsFired > 0)// 持续射击状态中
                        {
                            if (curTime > ShotsFiredDecreaseTime)// 达到了减速射击计数的时间
                            {
                                ShotsFiredDecreaseTime = curTime + 3f;//3秒恢复一次射击次数（一般是最低点）
                                ShotsFired -= 1;
                                // Guards against ShotsFired going below zero.
                                if (ShotsFired < 0)
                                    ShotsFired = 0;
                            }
                        }
                    }
                }
                // 视线偏移恢复
                DecayPunchAngle();
            }

            // Runs every tick, including during a burst, so the crosshair keeps animating
            // throughout.
            CalcCrosshairLength();
        }

        public override bool DoFireEffect()
        {
            // A pending burst swallows new trigger input. base.DoFireEffect is not run, so no
            // extra shot or effect starts until the burst finishes.
            if (mBurstShotTime > 0)
            {
                return true;
            }
            if (!base.DoFireEffect())// 武器相关特效
            {
                return false;
            }

            // reset the fPC time so that the delay won't end early.

            IsDelayFire = false;

            // Spread is computed before the trace, so this bullet already uses the current
            // ShotsFired.
            FireSpread = CalcSpread(CalcAccuracy());

            // Refills both crosshair fire budgets so that CalcCrosshairLength widens the crosshair
            // from this shot.
            mCrosshairSpreadFire = mCrosshairMaxSpread;
            mCrosshairLengthFire = mCrosshairMaxLength;

            // Checked here because every later line dereferences Instigator. Returning false skips
            // the trace and recoil, even though the base effect has already played.
            if (this.Weapon.Instigator == null)// (没有枪手)不播放
            {
                return false;
            }

            // 各种参数计算
            Vector3 fireFrom = this.Weapon.GetFirePosition();//枪口位置
            // mPunchAngle is folded into the aim, so accumulated recoil shifts where this bullet
            // goes.
            Vector3 traceDir = Weapon.Instigator.GetViewDirection(mPunchAngle);// 子弹朝向
            Vector3 vecRight = Weapon.Instigator.transform.right;// 水平任意方向
            // Gives a vector perpendicular to both the aim and right vectors. FireTrace uses it
            // with vecRight to spread the bullet sideways and vertically.
            Vector3 vecUp = Vector3.Cross(traceDir, vecRight); // Right and direction determine View Up

            // 计算子弹伤害
            FireTrace(fireFrom, traceDir, vecRight, vecUp);

            // The first burst bullet has just been fired. FireCount is reset so PlayFiring treats
            // the burst as a fresh string. The next bullet is scheduled one interval later, and
            // recoil is held back until the burst ends.
            if (IsBurstMode&& mBurstShotsCount > 0)//连发模式 
            {
                FireCount = 0;
                mBurstShotsFired = 0;
                mBurstShotTime = GetCurrentTime()+1f/ mBurstShootInterval;
            }
            else//后坐力
            {
                KickBack();
            }
            return true;
        }

        /// <summary>
        /// 点射逻辑
        /// </summary>
        protected void FireRemaining()
        {
            // Ends the burst early when firing is no longer allowed or the instigator is dead.
            // Zeroing mBurstShotTime returns ModeTick to its normal path.
            if (!AllowFire() || this.Weapon.Instigator.IsDead())
            {
                mBurstShotTime = 0;
                return;
            }
            // update fire count
            ShotsFired += 1;
            if (!IsAutomatic) // 对半自动枪械要额外做处理
            {
                // Semi-automatic weapons never accumulate more than one shot, so their recoil and
                // spread stay at the first-shot level.
                if (ShotsFired > 1)
                {
                    ShotsFired = 1; // 必须扣完弹药，枪口的火光才会消失
                }
            }
            // consume ammo in the magzine
            this.Weapon.ConsumeAmmoInClip(Mode, AmmoPerFire);
            // play animation and sound
            this.Weapon.PlayFire();
            // reset the fPC time so that the delay won't end early
            IsDelayFire = false;
            // update properties
            FireSpread = CalcSpread(CalcAccuracy());
            // Each burst bullet refills the crosshair budgets, just as a normal shot does.
            mCrosshairSpreadFire = mCrosshairMaxSpread;
            mCrosshairLengthFire = mCrosshairMaxLength;

            // 各种参数计算
            Vector3 fireFrom = this.Weapon.GetFirePosition();//枪口位置
            // Aim uses the current mPunchAngle, which is unchanged during a burst because KickBack
            // runs only at its end.
            Vector3 traceDir = Weapon.Instigator.GetViewDirection(mPunchAngle);// 子弹朝向
            Vector3 vecRight = Weapon.Instigator.transform.right;// 水平任意方向
            Vector3 vecUp = Vector3.Cross(traceDir, vecRight); // Right and direction determine View Up

            // 计算子弹伤害
            FireTrace(fireFrom, traceDir, vecRight, vecUp);
            
            mBurstShotsFired += 1;
            // With mBurstShotsCount 3, FireRemaining runs three times after the bullet fired in
            // DoFireEffect, rescheduling itself until its own count reaches 3.
            if (mBurstShotsFired != mBurstShotsCount)
            {
                mBurstShotTime = GetCurrentTime() + 1f / mBurstShootInterval;
            }
            else
            {
                mBurstShotTime = 0;
                // Recoil for the whole burst is applied once, using the ShotsFired reached during
                // the burst.
                KickBack();
            }
        }

        public override void PlayFiring()
        {
            // The first shot of a string plays the single-fire animation; later shots play the
            // loop.
            if (this.FireCount == 0)
            {
                this.Weapon.PlayFire();
            }
            else
            {
                this.Weapon.PlayLoopFire();
            }
        }

        /// <summary>
        /// 计算准星长度和散射度
        /// </summary>
        protected void CalcCrosshairLength()
        {
            // Moves the crosshair toward a target each frame. While the fire budget lasts, the
            // target is the current value plus one raise step, so the crosshair widens.
            // Afterwards, the target is the pose's constant spread and the minimum length.
            float dt = TimeSource.GetDeltaTime(false);
            float targetSpread;
            float targetLength;
            
            // One raise step per frame. For example, raise 200 and dt 0.02 give 4, so a budget of
            // 40 lasts ten frames.
            float spreadDecrease = mCrosshairRaiseFactor * dt;
            if (mCrosshairSpreadFire > 0.0)
            {
                targetSpread = CrosshairSpread + spreadDecrease;
                mCrosshairSpreadFire -= spreadDecrease;
                if (mCrosshairSpreadFire < 0.0)
                    mCrosshairSpreadFire = 0.0f;
            }
            else
            {
                // Once the budget is spent, the crosshair rests at the configured spread for the
                // current pose.
                int state = GetPawnState();
                targetSpread = mCrosshairConstantSpread[state];
            }

            if (mCrosshairLengthFire > 0.0)
            {
                targetLength = CrosshairLength + spreadDecrease;
                mCrosshairLengthFire -= spreadDecrease;
                if (mCrosshairLengthFire < 0.0)
                    mCrosshairLengthFire = 0.0f;
            }
            else
            {
                targetLength = mCrosshairMinLength;
            }

            // Per-frame shrink step used when the crosshair closes back toward its target.
            float spreadIncrease = mCrosshairDecayFactor * dt;
            // Grows by the raise step, shrinks by the decay step, and snaps to the target when it
            // is within one step, so the value never overshoots.
            if (targetSpread - CrosshairSpread > spreadDecrease)
            {
                CrosshairSpread += spreadDecrease;
            }
            else if(targetSpread - CrosshairSpread < -spreadIncrease)
            {
                CrosshairSpread-= spreadIncrease;
            }
            else
            {
                CrosshairSpread = targetSpread;
            }

            // Length moves by the decay step in both directions, unlike spread.
            if (targetLength - CrosshairLength > spreadIncrease)
            {
                CrosshairLength += spreadIncrease;
            }
            else if (targetLength - CrosshairLength < -spreadIncrease)
            {
                CrosshairLength -= spreadIncrease;
            }
            else
            {
                CrosshairLength = targetLength;
            }
            // Final clamp keeps both values within the configured min/max, whatever the targets
            // were.
            CrosshairLength = Mathf.Clamp(CrosshairLength, mCrosshairMinLength, mCrosshairMaxLength);
            CrosshairSpread = Mathf.Clamp(CrosshairSpread, mCrosshairMinSpread, mCrosshairMaxSpread);
        }

        /// <summary>
        /// 计算轨迹
        /// </summary>
        /// <param name="traceStart">射线起点</param>
        /// <param name="traceDir">射线朝向</param>
        /// <param name="vecRight">水平单位长度，任意方向</param>
        /// <param name="vecUp">垂直射线朝向的某个方向</param>
        protected virtual void FireTrace(Vector3 traceStart, Vector3 traceDir, Vector3 vecRight, Vector3 vecUp)
        {
            #region  计算散射
            // 散射后的伤害计算
            float f1 = (float)this.Weapon.Instigator.RandGenerator.NextDouble();
            // f3 and f4 lie in [-0.5, 0.5), so each axis is offset by at most half of FireSpread.
            // For example, FireSpread 0.1 gives at most 0.05 along vecRight and vecUp.
            float f2 = (float)this.Weapon.Instigator.RandGenerator.NextDouble();
            float f3 = f1 - 0.5f;
            float f4 = f2 - 0.5f;

            traceDir = traceDir + (vecRight * f3) * FireSpread + (vecUp * f4) * FireSpread;
            // Normalizing after adding the offsets makes a larger FireSpread tilt the ray further,
            // widening the cone of possible directions.
            traceDir.Normalize();
            #endregion
            // 禁用触发器碰撞
            Weapon.Instigator.IgnoreRaycast(false);
            // IgnoreRaycast is called with false before this line and true after it, so the
            // instigator's setting changes only for the duration of the damage raycasts.
            CalcDamage(traceStart, traceDir);
            // 重新启用触发器碰撞
            Weapon.Instigator.IgnoreRaycast(true);
        }
        
        /// <summary>
        /// 子弹轨迹
        /// </summary>
        /// <param name="traceStart">射线起点</param>
        /// <param name="traceDir">射线朝向</param>
        protected void CalcDamage(Vector3 traceStart, Vector3 traceDir)
        {
            // Collects colliders switched off so that later casts pass through them; all of them
            // are re-enabled at the end.
            List<Collider> disabledRenderers = new List<Collider>(); // 触发器遮挡
            bool spawnBulletTrail = this.Weapon.IsShowBulletTrail; // 打开子弹轨迹

            NetPlayerPawnBase player = this.Weapon.Instigator as NetPlayerPawnBase;
            // The local first-person main character never sees trails. For anyone else,
            // Random.Range(0, 3) returns 0, 1 or 2, so only the result 0 keeps the trail, one
            // bullet in three.
            if (player != null && player.IsMainChar && player.FirstView)
            {
                spawnBulletTrail = false;
            }
            else if (UnityEngine.Random.Range(0, 3) > 0)
            {
                // 只显示1/3的子弹轨迹
                spawnBulletTrail = false;
            }

            Vector3 beginTrace = traceStart;
            int itemTypeId = PropertyStatic.WeaponBaseId.ItemTypeId;
            ItemType type = ItemTypeUtil.ParseItemType(itemTypeId);
            // Key is the falloff ratio and Value is the distance over which that ratio applies
            // once.
            var paramPair = GetDamageReductionParam(type);
            float damageReductRatio = paramPair.Key;
            float damageReductBase = paramPair.Value;
            TextureType textureType = TextureType.Default;
            // Declared outside the loop, so a hit without a Renderer reuses the factor from the
            // previous hit.
            float damageModifyFactor = 1.0f;
            float damageRemained = DamagePerBullet;
            // Maximum length of the next ray; shrinks after every hit.
            float distanceWork = PropertyStatic.Range;
            // Wall budget: each non-attackable hit takes one, and the loop runs while the budget
            // is 0 or more. A count of 0 therefore still allows one wall hit.
            int leftPenetrateCount = PropertyStatic.PenetrateCount;

            // Second distance cap; shrinks after every hit in the same way as distanceWork.
            float distance2LeftRange = 1000.0f;
            // Total penetration depth this bullet may spend. Measured thickness is taken from it,
            // and the remainder offsets the next ray's start.
            float leftSelfPenRange = PropertyStatic.PenetrateRangeFactor;
            long localBulletNo = BulletGUID.GenerateBulletGUID();
            int bulletLayerMask = (int)(Layers.StaticBuilding | Layers.Obstacle | Layers.DynamicBuilding| Layers.Terrain | Layers.Character | Layers.Trigger);

            // Remembers the last target damaged, so one bullet does not damage the same target
            // twice in a row.
            MonoBehaviour lastHitNetAttackable = null;

            // Ends when a ray misses or when leftPenetrateCount is forced to -1. Skipped colliders
            // (continue) cost nothing; they are disabled so the next cast goes past them.
            while (leftPenetrateCount >= 0)
            {
                RaycastHit hit;

                // 子弹轨迹
                if (!Physics.Raycast(beginTrace, traceDir, out hit, distanceWork, bulletLayerMask))
                {
                    if (spawnBulletTrail)
                    {
                        Quaternion rotation = Quaternion.identity;
                        rotation.SetLookRotation(traceDir, Vector3.up);//旋转角度
                        BulletTrailManager.Spawn(beginTrace, rotation, PropertyStatic.WeaponBaseId.ItemTypeId, hit.distance, mTrailSpeed, mTrailCreateIfNotEnough);//改变轨迹
                    }
                    break;
                }
                // Pawn colliders are switched off and the cast is repeated from the same start.
                if (hit.collider is CharacterController || hit.collider.GetComponent<NetPawnBase>() != null)
                {
                    // 玩家自身，或为玩家操作或占用其它NPC则不处理
                    hit.collider.enabled = false;
                    disabledRenderers.Add(hit.collider);
                    continue;
                }
                NetAttackable netAttackable = null;
                HitBoxPos hitPos = HitBoxPos.None;
                float damageThis = 0;
                // Number of walls already passed before this hit. For example, PenetrateCount 2
                // with 1 left gives 1.
                int penetratedCount = PropertyStatic.PenetrateCount - leftPenetrateCount;
                var hitBoxFlag = hit.collider.GetComponent<HitBoxFlag>();
                // A hit box gives both the owner and the body part; the fallback searches parents
                // and leaves the part as None.
                if (hitBoxFlag != null && hitBoxFlag.NetOwner != null)
                {
                    netAttackable = hitBoxFlag.NetOwner;
                    hitPos = hitBoxFlag.Pos;
                }
                else
                {
                    // 如果碰到别人：
                    netAttackable = hit.collider.GetComponentInParent<NetAttackable>();
                }

                if (netAttackable != null)// 攻击到的是玩家
                {
                    // Dead, invincible or teammate targets are passed through without using a
                    // wall, losing damage or spending range.
                    if (netAttackable.IsDead() || netAttackable.IsInvincible || (this.Weapon.Instigator != null && this.Weapon.Instigator.IsTeammate(netAttackable)))// 是队友，已死亡
                    {
                        hit.collider.enabled = false;
                        disabledRenderers.Add(hit.collider); // 触发器遮挡

                        continue;
                    }
                }

                if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                {
                    // 贴图类型
                    textureType = EngineUtil.GetTextureType(hit.collider.gameObject.GetComponent<Renderer>());
                    // The surface factor is applied to damageRemained only after damageThis is
                    // taken, so it weakens later hits, not this one.
                    switch (textureType)
                    {
                        case TextureType.Metal:
                            damageModifyFactor = 0.5f;
                            break;
                        case TextureType.Stone:
                        case TextureType.Tile:
                        case TextureType.Wood1:
                        case TextureType.Wood2:
                        case TextureType.Grass:
                            damageModifyFactor = 0.9f;
                            break;
                        case TextureType.Sand:
                            damageModifyFactor = 0.2f;
                            break;
                        default:
                            damageModifyFactor = 1.0f;
                            break;
                    }
                }


                // 伤害衰减
                float damageReductFactor = Mathf.Pow(damageReductRatio, hit.distance / damageReductBase);
                // Falloff is ratio^(distance / base), where distance is measured from this
                // segment's start, so segments compound. For example, AR over 350 gives 0.6151^0.5
                // ≈ 0.784, so 40 damage becomes about 31.4. Unlisted types (1, 1) keep a factor of
                // 1.
                damageRemained *= damageReductFactor;
                // This hit's damage is taken before the surface factor is applied.
                damageThis = damageRemained;



                // 子弹轨迹
                if (spawnBulletTrail)
                {
                    Quaternion rotation = Quaternion.identity;
                    rotation.SetLookRotation(traceDir, Vector3.up);
                    // A configured trail range takes precedence; otherwise the trail reaches the
                    // hit point.
                    float distance =mTrailRange;
                    if(distance<0.0001f)
                        distance =(hit.point - beginTrace).magnitude;
                    BulletTrailManager.Spawn(beginTrace, rotation, PropertyStatic.WeaponBaseId.ItemTypeId,
                        distance, mTrailSpeed, mTrailCreateIfNotEnough);
                }

                // Only non-attackable hits use the wall budget; characters are passed through for
                // free.
                if (netAttackable == null)
                {
                    // 打到墙壁
                    leftPenetrateCount -= 1;
                }

                // 计算穿透范围
                Vector3 hitPointSurfaceTest = hit.point + traceDir * 0.01f;
                // Measures thickness. The code steps 0.01 past the entry point, casts forward to
                // the next surface, and then casts back toward the entry. The back-cast hits the
                // far face of the struck object, and its distance from the stepped point is taken
                // from leftSelfPenRange. For example, a budget of 1.0 and a 0.3-thick wall leave
                // 0.7.
                RaycastHit reverseHit;
                if (Physics.Raycast(hitPointSurfaceTest, traceDir, out reverseHit, distanceWork, bulletLayerMask))
                {
                    Vector3 reverseHitterBorderTestPos = reverseHit.point - traceDir * 0.0001f;
                    Vector3 reDirection = hitPointSurfaceTest - reverseHitterBorderTestPos;//注意方向是反着的

                    RaycastHit thickHit;
                    // If either cast misses, no thickness is subtracted for this hit.
                    if (Physics.Raycast(reverseHitterBorderTestPos, reDirection.normalized,
                        out thickHit, reDirection.magnitude, bulletLayerMask))
                    {
                        float distanceOffset = Vector3.Distance(thickHit.point, hitPointSurfaceTest);
                        leftSelfPenRange -= distanceOffset;
                    }

                }


                // Stops once the 1000 cap is exceeded or the depth budget is spent.
                if (hit.distance > distance2LeftRange || leftSelfPenRange <= 0)
                {
                    leftPenetrateCount = -1;
                    // 强制停止计算
                }
                // With the loop ending, the depth budget is zeroed, so the next start would be the
                // hit point itself.
                if (leftPenetrateCount < 0) leftSelfPenRange = 0;
                // Remaining range keeps 80% of what is left. For example, a range of 100 with a
                // hit at 30 gives (100 - 30) * 0.8 = 56.
                distanceWork = (distanceWork - hit.distance) * 0.8f;       // 实际可攻击距离 * 0.8
                // Next, the surface factor is applied, and the next ray starts leftSelfPenRange
                // past the hit point along the trace.
                distance2LeftRange = (distance2LeftRange - hit.distance) * 0.8f;
                // 伤害修正
                damageRemained *= damageModifyFactor;


                // 下一条射线起点
                beginTrace = hit.point + traceDir * leftSelfPenRange;


                //有碰撞物体时候
                if (hit.collider != null)
                {
                    // 子弹火花
                    if (damageThis > 0.0f)
                    {
                        if (netAttackable != null)
                        {
                            // A target is damaged again only when another target was damaged in
                            // between.
                            if (netAttackable != lastHitNetAttackable)
                            {
                                lastHitNetAttackable = netAttackable;
                                // Taken from the DamageInfo pool and returned with PushBack only
                                // after TakeDamage has used it.
                                var di = DamageInfo.Pop();
                                di.SetParam(hit.point, traceDir, damageThis, mDmgSponsorType, Weapon.Instigator, Weapon, itemTypeId, hitPos, penetratedCount, localBulletNo, PropertyStatic.CriticalHitRate);
                                // Only the main character sends the damage over the network; every
                                // instance applies it locally on the next line.
                                if (player != null && player.IsMainChar)
                                {
                                    //少监护伤害申请上传
                                    Weapon.SendFireDamage(netAttackable, di);
                                }
                                netAttackable.TakeDamage(di);
                                di.PushBack();
                            }
                        }
                        if (netAttackable == null)
                        {
                            // Impact decals are drawn only on non-attackable surfaces; the spark
                            // below plays on every hit that dealt damage.
                            ImpactEffectSpawner.PlayHit(hit.point, hit.normal, hit.collider, PropertyStatic.WeaponBaseId.ItemTypeId, EffectType.DecalWhenDamage);
                        }
                        NetShotSpark.Spawn(hit.point, hit.normal, netAttackable, hit.collider, PropertyStatic.WeaponBaseId.ItemTypeId);
                    }
                }
            }

            // Re-enables every collider switched off during this bullet, so later shots collide
            // with them again.
            foreach (var renderer in disabledRenderers)
            {
                renderer.enabled = true;
            }
        }


        protected KeyValuePair<float, float> GetDamageReductionParam(ItemType type)
        {
            // Default (1, 1) gives a falloff factor of 1 at any distance, so types not listed here
            // lose no damage with range.
            KeyValuePair<float, float> pair = new KeyValuePair<float, float>(1.0f, 1.0f);
            if (type == ItemType.AR)
            {
                //AR系列，远距离
                pair = new KeyValuePair<float, float>(0.6151f, 700.0f);
            }
            else if (type == ItemType.RPG)
            {
                //RPG系列
                pair = new KeyValuePair<float, float>(0.841f, 3500f);
            }
            else if (type == ItemType.SG)
            {
                pair = new KeyValuePair<float, float>(0.06526f, 14.21256338f);//SG系列,近距离
            }
            else if (type == ItemType.LMG)
            {
                pair = new KeyValuePair<float, float>(0.43f, 4100.0f);//LMG系列，远距离
            }
            else if (type == ItemType.PISTOL)
            {
                //PISTOL系列
                pair = new KeyValuePair<float, float>(0.885f, 1800.0f);
            }
            else if (type == ItemType.SMG)
            {
                //SMG系列
                pair = new KeyValuePair<float, float>(0.9507f, 1035);
            }
            // Key is the ratio applied once per Value distance; CalcDamage raises Key to the power
            // hit.distance / Value.
            return pair;
        }
    }
}
