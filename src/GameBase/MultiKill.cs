/*
 * Mutable holder pairing a counter with a bullet id, with no logic.
 */
using UnityEngine;

namespace GameBase
{
    public class MultiKill
    {
        public int Cnt;
        public long BulletId;//击打子弹ID
    }
}
