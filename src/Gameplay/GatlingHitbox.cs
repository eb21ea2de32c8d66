/*
 * An automatic fire mode that only sets hww to true on construction.
 */
namespace Gameplay
{
    internal sealed class GatlingHitbox : AutoFireMode
    {
        public GatlingHitbox()
        {
            hww = true;
        }
    }
}
