using LocalGame.Weapon.Projectile;

namespace LocalGame.Weapon
{
    /// <summary>
    /// A rocket launcher: each shot launches a rocket (RocketRPG) along the view.
    /// </summary>
    public class WeaponRPG : GameBase.Weapon
    {
        public override void PlayFire(bool isLoop, int mode)
        {
            base.PlayFire(isLoop, mode);
            RocketRPG.Launch(this);
        }
    }
}
