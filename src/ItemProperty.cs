/*
 * Pawn property types: the static ones hold limits and rates per pawn kind, with mecha extras for
 * energy, damage threshold, missiles and repair timings, while the dynamic ones hold current
 * values such as hit points, energy and accumulated damage.
 */
using Gameplay;

public class PlayerProperty : PawnPropertyBase
{
}

public class AIPawnProperty : PawnPropertyBase
{
}

public class MechaPawnProperty : PawnPropertyBase
{
	public float MaxEnergy;
	public float RushExpend;
    public float FlyExpend;
    public float EnergyRecovery;
    public int EnergyRecoveryDelay;
    public int MaxDamageValue;
    //secondary weapons
    //general missile
    public int GeneralHit;
    //deadly missile
    public int DeadlyHit;
	//repair
	public float RepairTime;
	//super repair
	public float RepairSuperTime;
}

public class DynPropertyBase
{
    //hp
    public SecureFloat CurHp;
}

public class PlayerDynProperty : DynPropertyBase
{
}

public class AIPawnDynProperty : DynPropertyBase
{
}

public class MechaPawnDynProperty : DynPropertyBase
{
	public float CurEnergy;
	public float CurDamageValue;
}
