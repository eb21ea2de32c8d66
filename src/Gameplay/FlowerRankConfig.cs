/*
 * Holds one process-wide static MaxFlowers value, which starts at zero.
 */
namespace Gameplay
{
    public sealed class FlowerRankConfig : ObClassBase
    {
        public static uint MaxFlowers;
    }
}
