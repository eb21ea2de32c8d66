/*
 * Empty step at index 0 from which the newbie guide starts.
 */
using A;

namespace GameGuide.Newbie
{
    public class Start : GuideStateBase<Start>
    {
        public Start()
        {

        }
    }
}
