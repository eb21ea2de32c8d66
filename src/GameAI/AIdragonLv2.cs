/*
 * Second-level dragon that runs the first level's berserk check, then applies a zero-percent
 * health threshold of its own.
 */
using UnityEngine;
namespace GameAI
{
    public class AIdragonLv2:AIdragonLv1
    {
        /// <summary>
        /// 狂暴检测
        /// </summary>
        public void Update ()
        {
            base.Update();

            if (IsBerserkState == false)
            {
                if (Health < MaxHealth * 0.0f)
                    IsBerserkState = true;
            }
        }

    }
}
