/*
 * Declares an empty internal sealed class that holds no data or behavior.
 */
namespace Assets.Code.CSVData
{
    internal sealed class NPCStrengthCoef
    {
    }
}
