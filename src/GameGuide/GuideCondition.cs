using GameSetting;

namespace GameGuide
{
    /// <summary>
    /// The numbers are explicit, so reordering members does not change any condition's value.
    /// </summary>
    public enum GuideCondition
    {
        None = 0,
        ShowWindow = 1,
        HideWindow = 2,
        ShowGuidWin = 3,
        HideGuidWin = 4,
        SelectProp = 5,
        ObtainNewMercenary = 6,
        SelectOneMercenary = 7,
    }
}
