/*
 * A lazily created singleton that exposes a public text container field. Creating it calls Init,
 * which sets nothing, so LocalTextContainer stays null until some other code assigns it.
 */
using ResKit;

namespace ResManage
{
    public class TextManager : ObNPMemberBase
    {
        private static TextManager _Instance = null;
        public TextContainer LocalTextContainer;

        public static TextManager Instance
        {
            get
            {
                if (null == _Instance)
                {
                    _Instance = new TextManager();
                    _Instance.Init();
                }
                return _Instance;
            }
        }

        void Init()
        {
        }
    }
}
