namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// Fire logic of thrown weapons: the throw itself happens DelaySeconds into the fire animation.
    /// </summary>
    public class NetWeapFireThrow : NetWeapFireDelay
    {
        protected override void DoDelayedFire()
        {
            NetWeaponThrow weapon = Weapon as NetWeaponThrow;
            if (weapon != null && weapon.IsLocalControlled())
            {
                weapon.Throw();
            }
        }
    }
}
