/*
 * Component exposing an editable Duration whose default value is read from ConstantTable.
 */
using UnityEngine;
using Gameplay;

public class EffectDuration : MonoBehaviour
{
	public float Duration = ConstantTable.nif (25240);
}
