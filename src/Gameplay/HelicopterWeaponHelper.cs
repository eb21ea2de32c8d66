/*
 * Auto-fire mode that HelicopterWeapon installs as its first fire mode.
 */
namespace Gameplay
{
    internal sealed class HelicopterWeaponHelper : AutoFireMode
    {
        private GameAI.AIassistantHelicopter owner;

        public HelicopterWeaponHelper()
        {
        }
    }
}
