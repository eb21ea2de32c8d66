/// <summary>
/// The attribute block of an item tip: filled from the item as EquipAttrWithModel fills its panel,
/// without the weapon's model.
/// </summary>
public class EquipAttrNoModel : EquipAttrWithModel
{
    protected override bool LoadsModel()
    {
        return false;
    }
}
