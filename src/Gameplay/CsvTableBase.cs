namespace Gameplay
{
    /// <summary>
    /// Base of the table readers that name their table (bsi) and its kind (bsg) in their
    /// constructor.
    /// </summary>
    public abstract class CsvTableBase
    {
        protected string bsi;
        protected CSVData.ECSVType bsg;
    }
}
