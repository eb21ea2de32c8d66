/*
 * Flame weapon that places a single FlameComponent in fire-mode slot 0 for the flame skill, and
 * sets IsJustBringup to true after each base BringUp.
 */
using GameWeapon;
using GameBase;
using Gameplay;

namespace GameWeapon
{
    public class WeaponFlame : Weapon
    {
        public WeaponFlame()
        {
        }

        public bool IsJustBringup { get; set; }

        /// <summary>
        /// 为武器挂载技能节点
        /// </summary>
        protected override void AddTypeSpecificComponents()
        {
            FireModeList[0] = this.gameObject.AddComponent<FlameComponent>();
            FireModeList[0].Init(this, (int)SkillId.SKILL_FLAME, ItemData);
        }

        public override void BringUp()
        {
            base.BringUp();
            IsJustBringup = true;
        }
    }
}
