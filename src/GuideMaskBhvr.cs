/*
 * Groups GameObject arrays for a guide mask, one array for each screen or feature step named
 * beside it. It has no methods, so showing and hiding these elements is left to whatever reads the
 * arrays.
 */
using UnityEngine;

public class GuideMaskBhvr : UISystem.UIBehavior {

    /// <summary>
    /// Each array's length comes from what is assigned to it, so any index used on it must be
    /// checked against Length.
    /// </summary>
    public GameObject[] Rooms;                                   //机关引导中的箭头控制
    public GameObject[] Jianglizong;                                    // 狩猎界面
    public GameObject[] MapCheck49;                                     //地图选择界面；
    public GameObject[] MapZhuxian48;                                   // 房间内选择按钮控制
    public GameObject[] WeaponCheck12;                                   // 武装检查界面
    public GameObject[] ItemQianghua5;                                   //装备强化面板
    public GameObject[] Qiandao27;                                //brand签到面板的按钮
    public GameObject[] NpcShop;                            //鬼手商店
    public GameObject[] NewBaoxiang;        //宝箱
    public GameObject[] YongBing35;     // 战友武器强化 
    public GameObject[] PackageShaixuan4;       //猎人帮消耗品及其页签设置
    public GameObject[] Roots;                         // 游戏大厅中的需求控制
}
