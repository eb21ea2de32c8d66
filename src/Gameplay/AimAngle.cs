/*
 * Holds one angle that turns toward a target angle at a capped rate and stays between a lower and
 * an upper bound. A constructor fixes the bounds and the start angle. Reset picks a new target,
 * clamped to the bounds. Each UpdateConstrain call then moves the current angle one step toward
 * that target until the remaining difference is zero. When the given range or span falls outside a
 * table-defined interval, both bounds collapse onto the start angle, so every later target is
 * clamped back to it.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed partial class AimAngle
    {
        /// <summary>
        /// While set, UpdateConstrain does nothing, and only Reset can clear it.
        /// </summary>
        private bool isSettled;
        private bool hasRange;
        private float maxAngle;
        private float minAngle;
        private float currentAngle;
        private float speed;
        private float targetAngle;

        public AimAngle(float angle, float range, float speed)
        {
            currentAngle = CachedItemOne.NormalizeAngle(angle);
            // A range is used only inside a table-defined interval. The bounds are then the start
            // angle minus and plus the range times table factors.
            if (range >= ConstantTable.GetFloat(45286) && range < ConstantTable.GetFloat(45290))
            {
                hasRange = ConstantTable.GetInt(45294) != 0;
                minAngle = currentAngle - range * ConstantTable.GetFloat(45298);
                maxAngle = currentAngle + range * ConstantTable.GetFloat(45302);
            }
            else
            {
                hasRange = ConstantTable.GetInt(45306) != 0;
                minAngle = currentAngle;
                maxAngle = currentAngle;
            }
            targetAngle = currentAngle;
            this.speed = speed;
            isSettled = ConstantTable.GetInt(45310) != 0;
        }

        public AimAngle(float angle, float min, float max, float speed)
        {
            float span = max - min;
            if (ConstantTable.GetFloat(45314) < span && span < ConstantTable.GetFloat(45318))
            {
                hasRange = ConstantTable.GetInt(45322) != 0;
                minAngle = min;
                maxAngle = max;
                // The bounds are assigned first because ClampToRange reads them.
                currentAngle = ClampToRange(angle);
            }
            else
            {
                hasRange = ConstantTable.GetInt(45326) != 0;
                currentAngle = CachedItemOne.NormalizeAngle(angle);
                minAngle = currentAngle;
                maxAngle = currentAngle;
            }
            targetAngle = currentAngle;
            this.speed = speed;
            isSettled = ConstantTable.GetInt(45330) != 0;
        }

        /// <summary>
        /// The angle now.
        /// </summary>
        public float GetValue()
        {
            return currentAngle;
        }

        /// <summary>
        /// How far the angle still has to turn to reach its target.
        /// </summary>
        public float GetMaxAngle()
        {
            return Mathf.Abs(CachedItemOne.NormalizeAngle(targetAngle - currentAngle));
        }

        /// <summary>
        /// Sets the angle to turn to, kept in range.
        /// </summary>
        public void Reset(float angle)
        {
            targetAngle = ClampToRange(angle);
            // A target equal to the current angle leaves the tracker settled. Any other target
            // clears isSettled, so UpdateConstrain moves the angle again.
            isSettled = GetMaxAngle() <= 0f;
        }

        /// <summary>
        /// Turns the angle toward its target by at most speed degrees per second.
        /// </summary>
        public void UpdateConstrain(float deltaTime)
        {
            if (isSettled)
            {
                return;
            }
            float step = speed * deltaTime;
            // Example: a speed of 90 and a deltaTime of 0.1 give a step of 9. A remaining
            // normalised difference of 30 moves the angle by 9, while one of 5 moves it by 5 and
            // reaches the target.
            currentAngle = CachedItemOne.NormalizeAngle(currentAngle + Mathf.Clamp(CachedItemOne.NormalizeAngle(targetAngle - currentAngle), -step, step));
            isSettled = GetMaxAngle() <= 0f;
        }

        /// <summary>
        /// The normalised angle, held between the bounds.
        /// </summary>
        private float ClampToRange(float angle)
        {
            return Mathf.Clamp(CachedItemOne.NormalizeAngle(angle), minAngle, maxAngle);
        }
    }
}
