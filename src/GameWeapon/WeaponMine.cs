using GameBase;

namespace GameWeapon
{
    /// <summary>
    /// A mine: each shot throws the weapon out as a deployed mine (WeaponDropMine), which blasts
    /// the enemies that come near and then removes itself and this weapon.
    /// </summary>
    public class WeaponMine : Weapon
    {
        public WeaponMine()
        {
            dropTypeName = typeof(WeaponDropMine).FullName;
        }

        public override void PlayFire(bool isLoop, int mode)
        {
            base.PlayFire(isLoop, mode);
            Pawn pawn = OwnerPawn as Pawn;
            if (pawn == null)
            {
                return;
            }
            WeaponDropMine mine = pawn.DropWeapon(this) as WeaponDropMine;
            if (mine != null)
            {
                mine.WeaponMine = this;
                mine.OnCreate(true);
            }
        }
    }
}
