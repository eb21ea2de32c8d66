using UnityEngine;
using GameBase;

/// <summary>
/// The area a GotoTarget objective sends the player to, found by Id; it passes the player pawns
/// that enter its trigger on to the subscribers.
/// </summary>
public class TargetArea : ZoneTriger
{
    public delegate void PawnEnterZoneNotify(PlayerPawnBase pawn);

    public int Id;

    private PawnEnterZoneNotify mEnterZoneFunc;

    public void Start()
    {
        Register(OnColliderEnter, false);
    }

    public void OnDestroy()
    {
        Unregister(OnColliderEnter);
    }

    public void Register(PawnEnterZoneNotify notify)
    {
        mEnterZoneFunc += notify;
    }

    public void Unregister(PawnEnterZoneNotify notify)
    {
        mEnterZoneFunc -= notify;
    }

    private void OnColliderEnter(Collider other)
    {
        if (other == null)
        {
            return;
        }
        PlayerPawnBase pawn = other.gameObject.GetComponent<PlayerPawnBase>();
        if (pawn != null && mEnterZoneFunc != null)
        {
            mEnterZoneFunc(pawn);
        }
    }
}
