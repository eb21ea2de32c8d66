/*
 * Holds a scripted action's sound, clip name, start time and play flags; its constructor only
 * calls ActionBase.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class ScriptedAction : ActionBase
    {
        private SoundBehaviour sound;
        private string animationName;
        private float startTime;
        private bool isPlaying;
        private bool isDone;

        public ScriptedAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }
    }
}
