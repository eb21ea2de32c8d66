using System;
using UnityEngine;

/// <summary>
/// One clip of an AnimListObj and the name it is added under.
/// </summary>
[Serializable]
public class AnimDef
{
	public string name;
	public AnimationClip animClip;
}
