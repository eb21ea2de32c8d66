using UnityEngine;

/// <summary>
/// Playback speed of one clip of an Animation, set by the clip's name; a name the animation doesn't
/// hold changes nothing.
/// </summary>
public static class AnimationExtension
{
    public static void SetSpeed(this Animation animation, string clipName, float speed)
    {
        AnimationState state = animation[clipName];
        if (state != null)
        {
            state.speed = speed;
        }
    }
}
