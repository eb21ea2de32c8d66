/*
 * Lazily creates one shared BaseTarget with no overrides; the private constructor leaves Instance
 * as the only way to get it.
 */
namespace GamePlayTarget
{
    public class NullTarget : BaseTarget
    {
        private static NullTarget mInstance = null;

        private NullTarget()
        {
        }

        public static NullTarget Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new NullTarget();
                return mInstance;
            }
        }
    }
}
