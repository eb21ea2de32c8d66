/*
 * Seeker fire mode as a clock source that is set to repeat from construction.
 */
using GameBase;

namespace Gameplay
{
    public sealed class SeekerComponent : ClockSource
    {
        public SeekerComponent()
        {
            isRepeat = true;
        }
    }
}
