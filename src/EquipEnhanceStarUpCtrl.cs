/*
 * Holds no state or behaviour; its constructor does nothing.
 */
using UnityEngine;
using CSVData;

public class EquipEnhanceStarUpCtrl 
{
	public EquipEnhanceStarUpCtrl()
	{
	}
}
