using UnityEngine;
using Gameplay;

/// <summary>
/// Shakes the camera once, after DelayTime has counted down from Start, then stops counting.
/// </summary>
public class ShakeCameraEffectAuto : ShakeCameraEffect
{
	public int Range;
	public float DelayTime;

	private float curWait = ConstantTable.nif (25120);

	// Use this for initialization
	public void Start ()
	{
		curWait = DelayTime;
	}

	// Update is called once per frame
	public void Update ()
	{
		if (curWait >= ConstantTable.nif (25104)) {
			// Each frame subtracts elapsed time; the flag passed to GetDeltaTime comes from a table value.
			curWait -= TimeSource.GetDeltaTime (ConstantTable.ayn (25108) != 0);
			if (curWait <= ConstantTable.nif (25112)) {
				curWait = ConstantTable.nif (25116);
				StartShake (Range);
			}
		}
	}
}
