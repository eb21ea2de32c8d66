/*
 * Numbers twelve weapon effect kinds from 0 to 11, each value set explicitly.
 */
using UnityEngine;

public enum F3DFXType
{
	Vulcan = 0,
	SoloGun = 1,
	Sniper = 2,
	ShotGun = 3,
	Seeker = 4,

	RailGun = 5,
	PlasmaGun = 6,
	PlasmaBeam = 7,
	PlasmaBeamHeavy = 8,
	LightningGun = 9,
	
	FlameRed = 10,
	LaserImpulse = 11,
}
