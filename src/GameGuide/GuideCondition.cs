/*
 * Lists guide conditions with explicit values from zero through fourteen, so each member keeps a
 * fixed number.
 */
using GameSetting;

namespace GameGuide
{
    public enum GuideCondition
    {
        /// <summary>
        /// Zero, so an unset field reads as Default.
        /// </summary>
        Default = 0,
        OpenWin = 1,
        HideWindow = 2,
        ShowGuidWin = 3,
        HideGuidWin = 4,
        SelectProp = 5,
        ObtainNewMercenary = 6,
        SelectOneMercenary = 7,
        ChangeDummyGrade = 8,
        ClickBtn = 9,
        HasClickObj = 10,
        OpenAdvCompleted = 11,
        OpenBtn = 12,
        StayForSeconds = 13,
        ShowMercenaryChooseResult = 14,
    }
}
