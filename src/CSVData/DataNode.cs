namespace CSVData
{
    /// <summary>
    /// Base of the rows of the tables read through Gameplay.CsvTableBase.
    /// </summary>
    public class DataNode
    {
    }
}
