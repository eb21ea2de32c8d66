/*
 * ScriptableObject asset listing sound entries, each pairing an audio clip with a SoundType and a
 * TextureType.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundDef
{
	public SoundType type;
	public TextureType texType;
	public AudioClip clip;
}

public class MultiSoundObj : ScriptableObject
{
	public List<SoundDef> sounds = new List<SoundDef> ();
}
