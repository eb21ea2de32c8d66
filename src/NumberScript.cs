/*
 * Draws a number of up to three digits using three sprites, filled from an array of sprite names
 * indexed by digit. Digits always fill from Left: one digit uses Left only, two use Left and
 * Center, and three use all three sprites.
 */
using UnityEngine;

public class NumberScript : MonoBehaviour
{
    #region 生成信息
    /// <summary>
    /// 数字名字
    /// </summary>
    public string[] numberAtlasName;
    public UISprite Left;
    public UISprite Center;
    public UISprite Right;
    #endregion
	
	#region method

    public void SetNumber(int number)
    {
        // 347 gives 3, 4 and 7. 47 gives 0, 4 and 7, and the middle branch puts 4 in Left and 7 in
        // Center. Numbers of 1000 or more make left larger than 9.
        int left = number / 100;
        int center = (number / 10) % 10; 
        int right = number % 10;
        if (number >= 100)
        {
            UISystem.UITools.SetActive(Left.gameObject, true);
            UISystem.UITools.SetActive(Center.gameObject, true);
            UISystem.UITools.SetActive(Right.gameObject, true);

            UISystem.UITools.FillSprite(Left, AtlasNameByNumber(left));
            UISystem.UITools.FillSprite(Center, AtlasNameByNumber(center));
            UISystem.UITools.FillSprite(Right, AtlasNameByNumber(right));
        }
        else if (number >= 10)
        {
            UISystem.UITools.SetActive(Left.gameObject, true);
            UISystem.UITools.SetActive(Center.gameObject, true);
            UISystem.UITools.SetActive(Right.gameObject, false);

            UISystem.UITools.FillSprite(Left, AtlasNameByNumber(center));
            UISystem.UITools.FillSprite(Center, AtlasNameByNumber(right));
        }
        else
        {
            UISystem.UITools.SetActive(Left.gameObject, true);
            UISystem.UITools.SetActive(Center.gameObject, false);
            UISystem.UITools.SetActive(Right.gameObject, false);

            UISystem.UITools.FillSprite(Left, AtlasNameByNumber(right));
        }
    }

    /// <summary>
    /// A digit at or past the length of numberAtlasName gives an empty sprite name.
    /// </summary>
    private string AtlasNameByNumber(int number)
    {
        if (number >= numberAtlasName.Length)
        {
            return string.Empty;
        }
        return numberAtlasName[number];
    }
	#endregion
}
