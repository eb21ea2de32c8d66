/*
 * Holds the combo-kill display's references. These are begin and end trigger buttons for the
 * normal and shot-type cases, the shot head, golden shot head, grenade, combat and normal objects,
 * and the number control with its kill-count objects. It also holds the excellent words, the
 * kill-count triggers and a countdown slider.
 */
using UnityEngine;
using UISystem;

public class ComboKillBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide,
    }

    public UIButton TriggerBegin;
    public UIButton TriggerEnd;

    public UIButton ShotTypeTriggerEnd;


    public UIButton ShotTypeTriggerBegin;

    //射头启动的动画
    public GameObject ShotHead;

    public GameObject GoldenShotHead;

    public GameObject Grenade;

    public GameObject Combat;

    public GameObject Normal;
    public NumberScript NumberCtrl;

    public GameObject[] KillCount;
    public GameObject Excellent;
    public GameObject[] ExcellentWords;


    public GameObject[] KillCountTriger;
    public GameObject KillCountAllTriger;

    public UISlider CountDownSlider;
}
