namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// Fire logic of a rocket launcher: each shot launches a rocket through the weapon.
    /// </summary>
    public class NetWeapFireLaunch : NetWeapFire
    {
        public override bool DoFireEffect()
        {
            if (!base.DoFireEffect())
            {
                return false;
            }
            NetWeaponRPG weapon = Weapon as NetWeaponRPG;
            if (weapon != null && weapon.IsLocalControlled())
            {
                weapon.Launch();
            }
            return true;
        }
    }
}
