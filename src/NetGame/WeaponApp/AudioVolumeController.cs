using UnityEngine;

/// <summary>
/// Keeps the AudioSource on its object at the game's sound volume (NGUITools.soundVolume, which
/// the sound settings and mute set).
/// </summary>
public class AudioVolumeController : MonoBehaviour
{
    public void Update()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.volume = NGUITools.soundVolume;
        }
    }
}
