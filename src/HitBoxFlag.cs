using UnityEngine;

/// <summary>
/// Marks a collider as a hit box of a pawn: which body part it is and whose it is (the local pawn,
/// or the net pawn in a PVP match).
/// </summary>
public class HitBoxFlag : MonoBehaviour
{
    public HitBoxPos Pos;
    public GameBase.PawnBase Owner;
    public NetGame.NetPawnBase NetOwner;
}
