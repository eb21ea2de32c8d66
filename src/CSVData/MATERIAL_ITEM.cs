namespace CSVData
{
    /// <summary>
    /// Material items, the level part of a material's item id.
    /// </summary>
    public enum MATERIAL_ITEM
    {
        XYZP_LING
    }
}
