namespace CSVData
{
    /// <summary>
    /// Weapon orders of the item table's "typefamily" column that the illustrated handbook lists;
    /// order 0 is left to the weapons without one.
    /// </summary>
    public enum EQUIP_ORDER
    {
        Xianqiong = 1,
        Zhushi,
        Lingying,
        Xiaoao,
        Lingdi,
        Qiyuan
    }
}
