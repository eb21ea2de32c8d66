/*
 * Nudges the per-frame view rotation input toward the enemy that the main character's weapon
 * reports as its aim target, scaled by the MagnetismStrength setting. AdjustView first damps the
 * raw input if a target was tracked on the previous call. It then adds the angle from
 * GetAdjustAngleToTarget, which keeps the tracked pawn and its last direction between calls. When
 * the setting is zero or there is no target, the stored target is cleared and nothing is added.
 */
using UnityEngine;
using NetGame;

namespace NetGame.PlayerControl
{
    public class NetAimingAdjust : MonoBehaviour,ObNPMemberBase
    {

        /// <summary>
        /// Target and direction from the previous call, used to measure how far the target has
        /// moved relative to the viewer.
        /// </summary>
        NetPawnBase mLastAdjustingTarget;
        Vector3 mLastTargetDir = Vector3.zero;
        public Vector3 AdjustView(Quaternion curRot, Vector3 curPos, Vector3 input, float deltaTime)
        {
            // This uses the target left by the previous call, because this call's lookup happens
            // below. At full strength the input is scaled to 95%, so an x of 2 becomes 1.9.
            if (mLastAdjustingTarget != null)
            {
                float f = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.MagnetismStrength), 0, 1);
                input = input-(input * f * 0.05f);
            }
            input = input+ GetAdjustAngleToTarget(curRot, curPos);
            // Only one 360-degree shift is applied per axis, so a sum of 190 becomes -170.
            if (input.x > 180)
                input.x -= 360;
            else if (input.x < -180)
                input.x += 360;

            if (input.y > 180)
                input.y -= 360;
            else if (input.y < -180)
                input.y += 360;
            return input;
        }

        private Vector3 GetAdjustAngleToTarget(Quaternion curRot, Vector3 curPos)
        {
            float vpercent = Mathf.Clamp(ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.MagnetismStrength), 0, 1);
            if (vpercent <= 0)///<<如果开关关闭啦 就不执行瞄准修改啦
            {
                mLastAdjustingTarget = null;
                return Vector3.zero;
            }
            NetPawnBase nearestEnemy = null;


            NetGame.Player.NetPlayerPawnBase characher = NetShortcut.GetMainChar();
            if (characher != null)
            {
                if (characher.Weapon != null)
                {
                    nearestEnemy = characher.Weapon.GetAimingEnemyTarget() as NetPawnBase;
                }


            }
            if (nearestEnemy == null)
            {
                mLastAdjustingTarget = null;
                return Vector3.zero;
            }



            // A new target starts with its current direction as the base, so its first call adds
            // no correction.
            if (nearestEnemy != mLastAdjustingTarget)///<<发生啦变化，那么记录bass
            {
                mLastAdjustingTarget = nearestEnemy;
                mLastTargetDir = nearestEnemy.Position - curPos;
            }

            Vector3 nowdir = nearestEnemy.Position - curPos;
            Quaternion newRot0 = Quaternion.LookRotation(mLastTargetDir);
            Quaternion newRot1 = Quaternion.LookRotation(nowdir);
            // The view turns only vpercent*5% of the way from the old direction to the new one. At
            // full strength, a target that moved 10 degrees of yaw gives about 0.5 degree.
            Quaternion newRot = Quaternion.Slerp(newRot0, newRot1, vpercent*0.05f);

            mLastTargetDir = nowdir;
            // The Euler difference can jump near 360 when an angle wraps. AdjustView's wrapping
            // folds that back.
            Vector3 output = (newRot.eulerAngles - newRot0.eulerAngles);
            return (output);
        }


 
    }
}
