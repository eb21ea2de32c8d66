using UnityEngine;

/// <summary>
/// One reward slot of a result screen.
/// </summary>
public class ResultItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Count;

    /// <summary>Shows the item's icon and name and the count received.</summary>
    public void SetEquip(Gameplay.EquipItem item, uint count)
    {
        UISystem.UITools.FillSprite(Icon, item.ItemBase.Icon);
        UISystem.UITools.FillLabel(Name, item.ItemBase.Name());
        UISystem.UITools.FillLabel(Count, count);
    }
}
