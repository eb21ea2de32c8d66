/*
 * Weapon whose type-specific setup fills two fire-mode slots on its own GameObject: a
 * SeekerComponent for the auto-aiming skill in slot 0 and a BurstFireComponent for burst fire in
 * slot 1.
 */
using GameWeapon;
using GameBase;
using Gameplay;
using UnityEngine;

namespace GameWeapon
{
    public class WeaponATG : Weapon
    {
        public WeaponATG() { }

        /// <summary>
        /// 为武器挂载技能节点
        /// </summary>
        protected override void AddTypeSpecificComponents()
        {
            FireModeList[0] = this.gameObject.AddComponent<SeekerComponent>();
            // Only the seeker mode receives the weapon's item data; the burst mode is initialized
            // with null.
            FireModeList[0].Init(this, (int)SkillId.SKILL_AUTO_AIMING, ItemData);

            FireModeList[1] = this.gameObject.AddComponent<BurstFireComponent>();
            FireModeList[1].Init(this, (int)SkillId.SKILL_BURST_FIRE, null);
        }

        void DynamicZoomDelegateFunction(int param)
        {
        }
        void DynamicZoomDelegateFunction()
        {
        }
        void AutoAimDelegateFunction()
        {

        }
        void TurretAutoAimDelegateFunction()
        {

        }
        void AutoAimDelegateFunction(int param)
        {

        }
        void TurretAutoAimDelegateFunction(int param)
        {

        }
        void CameraDelegateFunction(int param)
        {

        }
    }
}
