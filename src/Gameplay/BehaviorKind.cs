namespace Gameplay
{
    /// <summary>
    /// The kind of an AI behaviour; a planner holds at most one behaviour of each kind.
    /// </summary>
    public enum BehaviorKind
    {
        gdu,
        gdv,
        gdw,
        gdx,
        gdy,
        gdz,
        gea,
        geb,
        gec,
        ged,
        gee,
        gef,
        geg,
        geh,
        gei,
        gej,
        gek,
        gel,
        geu,
    }
}
