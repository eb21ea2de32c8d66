/*
 * Empty step at index 0 from which the mercenary guide starts.
 */
using A;

namespace GameGuide.Mercenary
{
    public class Start : GuideStateBase<Start>
    {
        public Start()
        {

        }
    }
}
