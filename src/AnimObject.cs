using UnityEngine;

/// <summary>
/// A scene object the level script plays an animation on (PlayNpcAnimAction), found by Id; the
/// clips are the prefab's, listed by index.
/// </summary>
public class AnimObject : MonoBehaviour
{
    public int Id;
    public Animation Anim;
    public string[] AnimNames;

    public void PlayAnim(int index)
    {
        Anim.Play(AnimNames[index]);
    }
}
