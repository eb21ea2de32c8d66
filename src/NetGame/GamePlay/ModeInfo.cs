/*
 * Resolves a PVP mode's settings from its outland id. LoadStaticData needs OutlandId set first; it
 * copies the outland row's fields, then uses that row's GameLogicId to read the weapon limit from
 * the game-logic table.
 */
using System;
using System.Linq;
using UnityEngine;
using ShareCode.AC;
using CSVData;

namespace NetGame.GamePlay
{
    public class ModeInfo
    {
        public int OutlandId { get; set; }
        public GameMode Mode { get; protected set; }                  // 0为无限淘汰, 1为积分淘汰, 2为队伍淘汰
        public int GameLogicId { get; protected set; }
        public GameFireMode FireMode { get; protected set; }          // 0为不设置, 1为爆头模式, 2为秒杀模式, 3为无限子弹
        public bool IsShowRadar { get; protected set; }
        public int MapId { get; protected set; }
        public GameWeaponLimit WeaponLimit { get; protected set; }    // 0为不限制, 1为手枪模式, 2为狙击模式, 3为近战模式

        public void LoadStaticData()
        {
            PVPOutlandCSV.PVPOutlandItem outlandItem = PVPOutlandCSV.Instance.GetItem(OutlandId);
            if (outlandItem != null)
            {
                Mode = (GameMode)outlandItem.Mode;
                GameLogicId = outlandItem.GameLogicId;
                FireMode = (GameFireMode)outlandItem.FireMode;
                IsShowRadar = outlandItem.IsShowRadar;
                MapId = outlandItem.MapId;
                // WeaponLimit is reset to its default first, so it keeps a value from the logic
                // table only when that row exists and Mode is Single.
                WeaponLimit = default(GameWeaponLimit);

                //获取模式结算类型对应的表
                PVPGameLogicCSV.PVPGameLogicItem logicItem = PVPGameLogicCSV.Instance.GetItem(GameLogicId);
                if (logicItem != null)
                {
                    if (Mode == GameMode.Single)
                    {
                        WeaponLimit = (GameWeaponLimit)logicItem.WeaponLimit;
                    }
                }
            }
            else
            {
                // When the outland row is missing, the method only logs an error, and every
                // property keeps its previous value.
                Debug.LogError("从pvp_outland.csv中找不到对应的荒岛模式,荒岛模式Id:" + OutlandId);
            }
        }
    }
}
