using System.Collections.Generic;
using CSVData;

/// <summary>
/// The equipment components: table "components_info", keyed by component type (column "Id"), with
/// the localization key of its name. The component of a hole comes from the ItemEquip table.
/// </summary>
public class ComponentsInfoCsv
{
    private static ComponentsInfoCsv mInstance;
    private Dictionary<uint, string> mNames = new Dictionary<uint, string>();

    public static ComponentsInfoCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ComponentsInfoCsv();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private void Load()
    {
        CSVTable table = CSVTableBundle.Load("components_info");
        foreach (CSVTable.RowData row in table.Records)
        {
            // A repeated Id makes Add throw.
            mNames.Add(CastUtil.ParseUint(row["Id"], 0), row["Name"]);
        }
    }

    /// <summary>
    /// The localized name of the component in this hole of this equipment type; empty when the
    /// hole or its component is unknown.
    /// </summary>
    public string GetHoleNameByType(uint itemTypeId, uint hole)
    {
        foreach (ItemEquipData equipData in ItemEquipCsv.Instance.DataById.Values)
        {
            if (equipData.ItemTypeId == itemTypeId && equipData.Hole == hole)
            {
                string name;
                return mNames.TryGetValue(equipData.ComponentType, out name) ? Localization.Get(name) : string.Empty;
            }
        }
        return string.Empty;
    }
}
