/*
 * Runs a two-entry language picker. The left and right buttons step a wrapping index over Chinese
 * and English, show the matching label, and store the choice in ConfigData under the Language key.
 * SetCurLanguage sets the shown language directly, and GetCurLanguge reads it back from which
 * label is active.
 */
using UnityEngine;
using static ConfigData;
using Gameplay;

public class LanguageSel : MonoBehaviour, ObNPMemberBase
{
    public UILabel Chinese;
    public UILabel English;
    public UIButton LeftBtn;
    public UIButton RightBtn;
    ELanguages[] mLangs_CNEN;
    int mIndex;
	// Use this for initialization
	public void Awake () 
    {
        mLangs_CNEN = new ELanguages[] { ELanguages.CN, ELanguages.EN };
	}

    /// <summary>
    /// Reports Chinese only while the Chinese label is active in the hierarchy. Any other state,
    /// including both labels hidden, reads as English.
    /// </summary>
    public ELanguages GetCurLanguge()
    {
        if (Chinese.gameObject.activeInHierarchy)
        {
            return ELanguages.CN;
        }
        return ELanguages.EN;
    }

    public void SetCurLanguage(ELanguages language)
    {
        Chinese.gameObject.SetActive(language == ELanguages.CN);
        English.gameObject.SetActive(language == ELanguages.EN);
        mIndex = (int)language;
    }

    public void OnLeftClick()
    {
        // Stepping left from index 0 jumps to Length first, so the decrement lands on the last
        // entry, index 1.
        if (mIndex == 0)
        {
            mIndex = mLangs_CNEN.Length;
        }
        --mIndex;
        ChangeLanguage();
    }

    public void OnRightClick()
    {
        if (mIndex == mLangs_CNEN.Length)
        {
            mIndex = 0;
        }
        ++mIndex;
        ChangeLanguage();
    }

    void ChangeLanguage()
    {
        // The modulo maps an index equal to Length back to 0. From 1, a right click yields 2, and
        // 2 % 2 selects Chinese.
        ELanguages language = mLangs_CNEN[mIndex % mLangs_CNEN.Length];
        SetCurLanguage(language);
        ConfigData.Instance.SetValue(ConfigEnum.Language, language);
    }
}
