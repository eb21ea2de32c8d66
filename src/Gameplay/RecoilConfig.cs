/*
 * An automatic fire mode, used by WorldBoss1MachineGun, whose constructor fills an Offsets array,
 * a Spread value and an inherited flag from ConstantTable entries.
 */
using UnityEngine;
namespace Gameplay
{
	sealed class RecoilConfig : AutoFireMode
	{
		public float[] Offsets;

		public float Spread;

		public RecoilConfig()
		{
			float[] offsets = new float[ConstantTable.ayn(36002)];
			offsets[ConstantTable.ayn(36006)] = ConstantTable.nif(36010);
			offsets[ConstantTable.ayn(36014)] = ConstantTable.nif(36018);
			offsets[ConstantTable.ayn(36022)] = ConstantTable.nif(36026);
			Offsets = offsets;
			Spread = ConstantTable.nif(36030);
			hww = ConstantTable.ayn(36034) != 0;
		}
	}
}
