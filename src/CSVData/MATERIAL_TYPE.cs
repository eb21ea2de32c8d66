namespace CSVData
{
    /// <summary>
    /// Material orders, the order part of a material's item id.
    /// </summary>
    public enum MATERIAL_TYPE
    {
        EXPEND
    }
}
