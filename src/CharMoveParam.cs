/*
 * Holds a character's pitch, movement state and physics state as plain data with no logic.
 */
using UnityEngine;

public class CharMoveParam
{
    private float pitch;
    public CharMoveState moveState;
    public PhysicsState phyState;

    public CharMoveParam()
    {
    }
    public float Pitch
    {
      get { return pitch; }
      set { pitch = value; }
    }
}
