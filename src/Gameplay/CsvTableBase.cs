namespace Gameplay
{
    /// <summary>
    /// Base of the table readers that name their table (mTableName) and its kind (mCsvType) in their
    /// constructor.
    /// </summary>
    public abstract class CsvTableBase
    {
        protected string mTableName;
        protected CSVData.ECSVType mCsvType;
    }
}
