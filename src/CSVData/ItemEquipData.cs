/*
 * Holds the stats of one equipment entry as public fields for other code to fill and read. The
 * property arrays are sized from enum members, and the description is stored as a localization key
 * that is translated each time it is read.
 */
using UnityEngine;

namespace CSVData
{
    public class ItemEquipData
    {
        public uint ItemEquipId;
        public uint ItemTypeId;
        public byte Star;
        public byte Hole;
        /// <summary>
        /// 所属组件
        /// </summary>
        public uint ComponentType;

        public EEquipHoleEffect HoleEffect;
        /// <summary>
        /// 射程属性
        /// </summary>
        public float RangeUI;
        /// <summary>
        /// 弹容属性
        /// </summary>
        public float BulletUI;
        /// <summary>
        /// 速度属性
        /// </summary>
        public float SpeedUI;
        /// <summary>
        /// 基础战力值
        /// </summary>
        public float BasePower;
        /// <summary>
        /// 增量战力值
        /// </summary>
        public float PowerDelta;
        /// <summary>
        /// 图标名称
        /// </summary>
        public string SlotIcon;
        /// <summary>
        /// 弹容上限
        /// </summary>
        public uint MaxBulletCoef1;
        /// <summary>
        /// 速度上限
        /// </summary>
        public uint MaxBulletCoef2;

        /// <summary>
        /// 泵压
        /// </summary>
        public float PumpAm;
        /// <summary>
        /// Sized one past ECovertProperty_EVPBase, so any property value from 0 up to and including
        /// that member can be used as an index. The accuracy and recoil arrays follow the same rule
        /// with their own last members.
        /// </summary>
        public float[] PropertyBase = new float[(int)ECovertProperty.ECovertProperty_EVPBase + 1];
        public float[] PropertyDelta = new float[(int)ECovertProperty.ECovertProperty_EVPBase + 1];

        public float[] AccuracyPropertyBase = new float[(int)ECovertProperty.ECovertProperty_Error13 + 1];
        public float[] AccuracyPropertyDelta = new float[(int)ECovertProperty.ECovertProperty_Error13 + 1];
        public float[] RecoilPropertyBase = new float[(int)ECovertProperty.ECovertProperty_Recoil4 + 1];
        public float[] RecoilPropertyDelta = new float[(int)ECovertProperty.ECovertProperty_Recoil4 + 1];
        /// <summary>
        /// 竞技场倍数
        /// </summary>
        public int PvpBaseValue;

        private string info;
        /// <summary>
        /// The setter stores a key, and each get passes it to Localization.Get, so the text follows
        /// the current language instead of a copy made at assignment.
        /// </summary>
        public string Info
        {
            get { return Localization.Get(info); }
            set { info = value; }
        }
    }
}
