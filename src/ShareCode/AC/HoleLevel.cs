/*
 * Stores six equipment hole levels as separate int fields and exposes them through an index from 0
 * to 5, so callers can loop over them as they would over an array. The indexer maps each index to
 * its field with a switch in both directions. Default supplies the all-zero value.
 */
using System;

namespace ShareCode.AC
{
    /// <summary>
    /// 装备孔，战斗里最大装备孔数目为6，考虑到性能原因HoleLevel直接使用6个int型表示，
    /// 故关于HoleLevel有任何逻辑改变（如最大孔数、孔等级基础值），请同步修改结构中的
    /// 初始化数据及拷贝构造函数。
    /// </summary>
    public struct HoleLevel
    {
        /// <summary>
        /// Loops over the holes are bounded by this value. Any index the indexer does not handle
        /// throws.
        /// </summary>
        public const int Length = 6;    // 战斗里最大装备孔值目

        public int HoleLevel0;
        public int HoleLevel1;
        public int HoleLevel2;
        public int HoleLevel3;
        public int HoleLevel4;
        public int HoleLevel5;

        public HoleLevel(int level0, int level1, int level2, int level3, int level4, int level5)
        {
            this.HoleLevel0 = level0;
            this.HoleLevel1 = level1;
            this.HoleLevel2 = level2;
            this.HoleLevel3 = level3;
            this.HoleLevel4 = level4;
            this.HoleLevel5 = level5;
        }

        /// <summary>
        /// A static readonly struct, so each read of Default yields a copy. Writing to that copy
        /// never changes Default.
        /// </summary>
        public static readonly HoleLevel Default = new HoleLevel(0, 0, 0, 0, 0, 0);

        public int this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return this.HoleLevel0;
                    case 1: return this.HoleLevel1;
                    case 2: return this.HoleLevel2;
                    case 3: return this.HoleLevel3;
                    case 4: return this.HoleLevel4;
                    case 5: return this.HoleLevel5;
                    // Any index below 0 or above 5 throws IndexOutOfRangeException, and the
                    // message names the accessor.
                    default: throw new IndexOutOfRangeException("Get");
                }
            }
            // The setter changes only the value it is called on. Calling it on a copy, such as one
            // returned from a property, leaves the original unchanged.
            set
            {
                switch (i)
                {
                    case 0: this.HoleLevel0 = value; break;
                    case 1: this.HoleLevel1 = value; break;
                    case 2: this.HoleLevel2 = value; break;
                    case 3: this.HoleLevel3 = value; break;
                    case 4: this.HoleLevel4 = value; break;
                    case 5: this.HoleLevel5 = value; break;
                    default: throw new IndexOutOfRangeException("Set");
                }
            }
        }
    }
}
