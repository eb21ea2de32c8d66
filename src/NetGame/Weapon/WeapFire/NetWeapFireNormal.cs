namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// The plain instant-hit fire logic of guns.
    /// </summary>
    public class NetWeapFireNormal : NetWeapFireInstant
    {
    }
}
