using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of named animation clips stored as an asset; the camera animations are loaded as these.
/// </summary>
public class AnimListObj : ScriptableObject
{
	public List<AnimDef> animations = new List<AnimDef>();
}
