/*
 * ClockSource subclass with no members of its own, used as the C4 fire mode.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class C4FireMode : ClockSource
    {
    }
}
