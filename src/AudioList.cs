/*
 * ScriptableObject asset that stores a serialized list of audio clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioList : ScriptableObject
{
	public List<AudioClip> mAudioList;
}
