/*
 * Lazily created singleton guider for the character guide. Its Load tags it CHARACTER and lists
 * its states, each taken from that state's static Instance.
 */
using GameGuide.Character;
namespace GameGuide
{
    public class CharacterGuider : Guider
    {
        static CharacterGuider mInstance;
        public static CharacterGuider Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CharacterGuider();
                }
                return mInstance;
            }
        }
        
        protected override void Load()
        {
            base.Load();

            mTag = EPlayerStateTag.CHARACTER;
            // The states are assigned after base.Load has run, in the order Start, IntroCharacter,
            // Finish.
            mStates = new GuideState[]
            {
                Start.Instance,
                IntroCharacter.Instance,
                Finish.Instance,                
            };
        }
    }
}
