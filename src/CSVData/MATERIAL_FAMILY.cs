namespace CSVData
{
    /// <summary>
    /// Material families, the family part of a material's item id.
    /// </summary>
    public enum MATERIAL_FAMILY
    {
        GOZZ_EXP
    }
}
