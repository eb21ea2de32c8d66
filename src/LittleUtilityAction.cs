using UnityEngine;
using Gameplay;
using GameBase;

/// <summary>
/// An entity's action of putting out a gadget; the entity's brain holds it as its current action.
/// </summary>
public class LittleUtilityAction
{
    private Entity2 owner;
    private int actionId;

    public LittleUtilityAction(Entity2 owner, int actionId)
    {
        this.owner = owner;
        this.actionId = actionId;
    }

    /// <summary>
    /// Puts the gadget down where the actor stands, turned to the given direction on the ground
    /// plane.
    /// </summary>
    public void Activate(PawnBase actor, Vector3 direction, LittleUtility gadget)
    {
        gadget.transform.position = actor.Position;
        direction.y = 0f;
        if (direction.sqrMagnitude > 0f)
        {
            gadget.transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
