/*
 * ScriptableObject asset holding a list of animation event definitions, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimNotifyListObj : ScriptableObject
{
	public List<AnimEventDef> events = new List<AnimEventDef> ();
}
