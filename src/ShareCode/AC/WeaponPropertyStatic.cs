using System;

namespace ShareCode.AC
{
    /// <summary>
    /// 装备属性中的武器信息，武器装备表现为武器的数值计算。
    /// </summary>
    public class WeaponPropertyStatic
    {
        /// <summary>
        /// 装备Id，武器装备使用EquipBaseId
        /// </summary>
        public EquipBaseId WeaponBaseId;

        /// <summary>
        /// 武器外观
        /// </summary>
        public int AppearanceId1;
        /// <summary>
        /// 备用Id，一般用作表现逻辑
        /// </summary>
        public int AppearanceId2;
        
        /// <summary>
        /// 伤害数值
        /// </summary>
        public float Damage;
        /// <summary>
        /// 影响武器动画速度的加成系数
        /// </summary>
        public float WeapAddSpeedFactor;
        /// <summary>
        /// 穿透次数
        /// </summary>
        public int PenetrateCount;
        /// <summary>
        /// 影响穿透范围百分比系数
        /// </summary>
        public float PenetrateRangeFactor;
        /// <summary>
        /// 一次射击出的弹数,霰弹枪(UMAX)设定此项
        /// </summary>
        public int BulletCount;
        /// <summary>
        /// 瞄准、开镜视野
        /// </summary>
        public float WeaponFOV;
        /// <summary>
        /// Second field-of-view value, alongside WeaponFOV.
        /// </summary>
        public float WeaponFOV2;
        /// <summary>
        /// 射程
        /// </summary>
        public float Range;

        /// <summary>
        /// 伤害衰减值
        /// </summary>
        public float DamageReductionValue;
        /// <summary>
        /// 伤害衰减距离
        /// </summary>
        public float DamageReductionRange;

        /// <summary>
        /// 推弹
        /// </summary>
        public float BoltLoadTime;
        /// <summary>
        /// 换弹
        /// </summary>
        public float LoadDuration;

        /// <summary>
        /// 准备时间
        /// </summary>
        public float BringupTime;
        /// <summary>
        /// 收枪
        /// </summary>
        public float PutDownTime;

		//准心扩散值
		/// <summary>
		/// 站立开枪-准心发散-每发
		/// </summary>
		public float C_Stand_CrossHairSpread;
		/// <summary>
		/// 行走开枪-准心发散-每发
		/// </summary>
		public float C_Walk_CrossHairSpread;
		/// <summary>
		/// 跳跃开枪-准心发散-每发
		/// </summary>
		public float C_Jump_CrossHairSpread;
		/// <summary>
		/// 下蹲开枪-准心发散-每发
		/// </summary>
		public float C_Crouch_CrossHairSpread;
		/// <summary>
		/// 准心最大发散值
		/// </summary>
        public float C_CrossHairMaxSpread;
        /// <summary>
        /// 准心最小发散值
        /// </summary>
        public float C_CrossHairMinSpread;
        /// <summary>
        /// 准星最大长度
        /// </summary>
        public float C_CrossHairMaxLength;
		/// <summary>
		/// 准星最小长度
		/// </summary>
		public float C_CrossHairMinLength;
		/// <summary>
		/// 开枪增加准心大小的数值
		/// </summary>
		public float C_CrossHairRaise;
        /// <summary>
        /// 准心每秒恢复的量
        /// </summary>
        public float C_CrossHairDecay;
        /// <summary>
        /// 是否显示准心
        /// </summary>
        public int HideCrossHair;

        //射击间隔
        /// <summary>
        /// 前摇时间
        /// </summary>
        public float PreFireTime;
        /// <summary>
        /// 后摇时间
        /// </summary>
        public float EffectDelayTime;
        /// <summary>
        /// 后摇时间2
        /// </summary>
        public float EffectDelayTime2;
        /// <summary>
        /// 设成 1 表示单发武器，1backup
        /// </summary>
        public int Automatic;
        /// <summary>
        /// 一次点射多少发子弹
        /// </summary>
        public int BurstFireCount;
        /// <summary>
        /// 点射间隔
        /// </summary>
        public float BurstShootInterval;
        /// <summary>
        /// 手动次数
        /// </summary>
        public int PumpAm;

        //弹容量相关属性
        public int Property1;
        /// <summary>
        /// Unnamed integer stats that sit with Property1.
        /// </summary>
        public int Property2;
        public int Property3;

        /// <summary>
        /// 弹夹子弹数
        /// </summary>
        public int CartridgeCapacity;
        /// <summary>
        /// 背包子弹容量系数1
        /// </summary>
        public int MaxBulletCoef1;
        /// <summary>
        /// 背包子弹容量系数2
        /// </summary>
        public int MaxBulletCoef2;
        /// <summary>
        /// 背包1子弹数目
        /// </summary>
        public int MaxBulletCount1;
        /// <summary>
        /// 背包2子弹数目
        /// </summary>
        public int MaxBulletCount2;

        /// <summary>
        /// 射击间隔时间
        /// </summary>
        public float ShootInterval = 0;
        /// <summary>
        /// 暴击衰减系数
        /// </summary>
        public float CriticalHitRate = 0;
        /// <summary>
        /// 补充率
        /// </summary>
        public int RefillRate;
        /// <summary>
        /// 开枪后枪支摇摆角度
        /// </summary>
        public float FireWidth;

		//准心扩散值2
		/// <summary>
		/// 站立开枪-修正值
		/// </summary>
		public float S_Stand_SpreadOffset;
		/// <summary>
		/// 走动开枪-修正值
		/// </summary>
		public float S_Walk_SpreadOffset;
		/// <summary>
		/// 跳跃开枪-修正值
		/// </summary>
		public float S_Jump_SpreadOffset;
		/// <summary>
		/// 下蹲开枪-修正值
		/// </summary>
		public float S_Crouch_SpreadOffset;
		/// <summary>
		/// 站立开枪-扩散因子
		/// </summary>
		public float S_Stand_SpreadFactor;
		/// <summary>
		/// 走动开枪-扩散因子
		/// </summary>
		public float S_Walk_SpreadFactor;
		/// <summary>
		/// 跳跃开枪-扩散因子
		/// </summary>
		public float S_Jump_SpreadFactor;
		/// <summary>
		/// 下蹲开枪-扩散因子
		/// </summary>
		public float S_Crouch_SpreadFactor;
		/// <summary>
		/// 站立开枪-扩散最大值
		/// </summary>
		public float S_Stand_SpreadMax;
		/// <summary>
		/// 走动开枪-扩散最大值
		/// </summary>
		public float S_Walk_SpreadMax;
		/// <summary>
		/// 跳跃开枪-扩散最大值
		/// </summary>
		public float S_Jump_SpreadMax;
		/// <summary>
		/// 下蹲开枪-扩散最大值
		/// </summary>
		public float S_Crouch_SpreadMax;
		/// <summary>
		/// 初始精度
		/// </summary>
		public float S_InitialAccuracy;
		/// <summary>
		/// 精度除数项
		/// </summary>
		public float S_AccuracyDivisor;
		/// <summary>
		/// 精度偏移
		/// </summary>
		public float S_AccuracyOffset;
		/// <summary>
		/// 最大精度
		/// </summary>
		public float S_MaxAccuracy;
		/// <summary>
		/// 最小精度
		/// </summary>
		public float S_MinAccuracy;
		/// <summary>
		/// 枪口上扬缓冲值1
		/// </summary>
		public float B_Stand_UpBase;
		/// <summary>
		/// 枪口横扬缓冲值1
		/// </summary>
		public float B_Stand_LateralBase;
		/// <summary>
		/// 枪口上扬系数1
		/// </summary>
		public float B_Stand_UpModifier;
		/// <summary>
		/// 枪口横扬系数1
		/// </summary>
		public float B_Stand_LateralModifier;
		/// <summary>
		/// 枪口上扬-最大值
		/// </summary>
		public float B_Stand_UpMax;
		/// <summary>
		/// 枪口上扬-视觉最大值
		/// </summary>
		public float B_Stand_UpMaxView;
		/// <summary>
		/// 枪口横扬-最大值
		/// </summary>
		public float B_Stand_LateralMax;
		/// <summary>
		/// 枪口横扬-视觉最大值
		/// </summary>
		public float B_Stand_LateralMaxView;
		/// <summary>
		/// 枪口横扬-改变方向概率
		/// </summary>
		public float B_Stand_ChangeDirProb;

		/// <summary>
		/// 枪口上扬缓冲值2
		/// </summary>
		public float B_Walk_UpBase;
		/// <summary>
		/// 枪口横扬缓冲值2
		/// </summary>
		public float B_Walk_LateralBase;
		/// <summary>
		/// 枪口上扬系数2
		/// </summary>
		public float B_Walk_UpModifier;
		/// <summary>
		/// 枪口横扬系数2
		/// </summary>
		public float B_Walk_LateralModifier;
		/// <summary>
		/// 枪口上扬-最大值
		/// </summary>
		public float B_Walk_UpMax;
		/// <summary>
		/// 枪口上扬-视觉最大值
		/// </summary>
		public float B_Walk_UpMaxView;
		/// <summary>
		/// 枪口横扬-最大值
		/// </summary>
		public float B_Walk_LateralMax;
		/// <summary>
		/// 枪口横扬-视觉最大值
		/// </summary>
		public float B_Walk_LateralMaxView;
		/// <summary>
		/// 枪口横扬-改变方向概率
		/// </summary>
		public float B_Walk_ChangeDirProb;

		/// <summary>
		/// 枪口上扬缓冲值3
		/// </summary>
		public float B_Jump_UpBase;
		/// <summary>
		/// 枪口横扬缓冲值3
		/// </summary>
		public float B_Jump_LateralBase;
		/// <summary>
		/// 枪口上扬系数3
		/// </summary>
		public float B_Jump_UpModifier;
		/// <summary>
		/// 枪口横扬系数3
		/// </summary>
		public float B_Jump_LateralModifier;
		/// <summary>
		/// 枪口上扬-最大值
		/// </summary>
		public float B_Jump_UpMax;
		/// <summary>
		/// 枪口上扬-视觉最大值
		/// </summary>
		public float B_Jump_UpMaxView;
		/// <summary>
		/// 枪口横扬-最大值
		/// </summary>
		public float B_Jump_LateralMax;
		/// <summary>
		/// 枪口横扬-视觉最大值
		/// </summary>
		public float B_Jump_LateralMaxView;
		/// <summary>
		/// 枪口横扬-改变方向概率
		/// </summary>
		public float B_Jump_ChangeDirProb;

		/// <summary>
		/// 枪口上扬缓冲值4
		/// </summary>
		public float B_Crouch_UpBase;
		/// <summary>
		/// 枪口横扬缓冲值4
		/// </summary>
		public float B_Crouch_LateralBase;
		/// <summary>
		/// 枪口上扬系数4
		/// </summary>
		public float B_Crouch_UpModifier;
		/// <summary>
		/// 枪口横扬系数4
		/// </summary>
		public float B_Crouch_LateralModifier;
		/// <summary>
		/// 枪口上扬-最大值
		/// </summary>
		public float B_Crouch_UpMax;
		/// <summary>
		/// 枪口上扬-视觉最大值
		/// </summary>
		public float B_Crouch_UpMaxView;
		/// <summary>
		/// 枪口横扬-最大值
		/// </summary>
		public float B_Crouch_LateralMax;
		/// <summary>
		/// 枪口横扬-视觉最大值
		/// </summary>
		public float B_Crouch_LateralMaxView;
		/// <summary>
		/// 枪口横扬-改变方向概率
		/// </summary>
		public float B_Crouch_ChangeDirProb;

        /// <summary>
        /// 视角冲击衰减时间
        /// </summary>
        public float PunchAngleDecaySpeed;
        /// <summary>
        /// 射击间隔伴随正数
        /// </summary>
        public float ShootIntervalUpFactor;
    }
}
