/*
 * Declares one callback that takes an animation name as a string.
 */
using UnityEngine;

public interface AnimBehaviour
{
    void OnAnimEnd(string anim);
}
