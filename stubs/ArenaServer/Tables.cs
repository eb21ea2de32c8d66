// Stand-in for the real-time arena (PvP) server: the PvP tables it plays by, read from the same CSV files
// the client reads (char_template and char_level_up: the character a player starts as, ItemBase and ItemEquip: its armour's health; PVPOutland: the mode and game logic of the outland; PVPGameLogic: the battle length
// and the kill target; PVPArena: the rank sections and their win/lose values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ArenaServer
{
    internal sealed class Tables
    {
        private const string TablesFolder = "StreamingAssets/AssetBundles/CSV/CSVTables.unity3d/tables";

        public readonly int OutlandId;

        /// <summary>PVPOutland's Mode (a ShareCode.AC.GameMode).</summary>
        public readonly byte Mode;

        /// <summary>PVPOutland's PosPointCount: the map's spawn points, half a camp.</summary>
        public readonly int PosPointCount;

        /// <summary>PVPGameLogic's BattleTimeLength, seconds.</summary>
        public readonly int BattleTimeLength;

        /// <summary>PVPGameLogic's TargetCount: the kills a camp needs to win.</summary>
        public readonly int TargetCount;

        /// <summary>
        /// The character the tables start a player as (the game server's new character): the
        /// first char_template row's Id as job and appearance, the first char_level_up level.
        /// </summary>
        public readonly int StartJob;

        public readonly int StartLevel;

        /// <summary>
        /// The start character's health, as the client computes a pawn's maximum (CharPropertyStaticLoader:
        /// the PvpBaseValue of its armour's ItemEquip row, by the armour's type and star): the armour is the
        /// first of its StartItems the item table types ItemType_Armor that has such a row (the first,
        /// an image, has none). The armour's level bonus, read by a hidden property id (key 91392), is
        /// not added.
        /// </summary>
        public readonly int StartHealth;

        /// <summary>PVPArena's rows by RankSec.</summary>
        private readonly SortedDictionary<int, Dictionary<string, string>> mSections = new SortedDictionary<int, Dictionary<string, string>>();

        public Tables(string dataRoot, int outlandId)
        {
            string folder = Path.Combine(dataRoot, TablesFolder);
            List<Dictionary<string, string>> outlands = Rows(Path.Combine(folder, "PVPOutland.csv"));
            Dictionary<string, string> outland = outlandId == 0 ? outlands[0] : outlands.First(row => int.Parse(row["OutlandId"]) == outlandId);
            OutlandId = int.Parse(outland["OutlandId"]);
            Mode = byte.Parse(outland["Mode"]);
            PosPointCount = int.Parse(outland["PosPointCount"]);
            Dictionary<string, string> logic = Rows(Path.Combine(folder, "PVPGameLogic.csv")).First(row => row["Id"] == outland["GameLogicId"]);
            BattleTimeLength = int.Parse(logic["BattleTimeLength"]);
            TargetCount = int.Parse(logic["TargetCount"]);
            List<Dictionary<string, string>> templates = Rows(Path.Combine(folder, "char_template.csv"));
            StartJob = templates.Min(row => int.Parse(row["Id"]));
            StartLevel = Rows(Path.Combine(folder, "char_level_up.csv")).Min(row => int.Parse(row["Level"]));
            HashSet<string> armours = new HashSet<string>(Rows(Path.Combine(folder, "ItemBase.csv")).Where(row => row["ItemType"] == "ItemType_Armor").Select(row => row["id"]));
            List<Dictionary<string, string>> equips = Rows(Path.Combine(folder, "ItemEquip.csv"));
            StartHealth = int.Parse(templates.First(row => int.Parse(row["Id"]) == StartJob)["StartItems"].Split(';').Select(entry => uint.Parse(entry.Split(':')[0]))
                .Where(ulid => armours.Contains(ItemTypeUtil.ItemULidToTypeId(ulid).ToString()))
                .Select(ulid => equips.FirstOrDefault(row => row["ItemTypeId"] == ItemTypeUtil.ItemULidToTypeId(ulid).ToString() && row["Star"] == ItemTypeUtil.GetStarByItemULid(ulid).ToString()))
                .First(row => row != null)["PvpBaseValue"]);
            foreach (Dictionary<string, string> row in Rows(Path.Combine(folder, "PVPArena.csv")))
            {
                mSections.Add(int.Parse(row["RankSec"]), row);
            }
        }

        /// <summary>
        /// The rank section of a rank score as the client finds it (PvpArenaCsv.GetDataByExp):
        /// the first section from 1 on whose RankEndValue reaches the score, the last one above all.
        /// </summary>
        public Dictionary<string, string> Section(uint exp)
        {
            foreach (KeyValuePair<int, Dictionary<string, string>> section in mSections)
            {
                if (section.Key >= 1 && exp <= uint.Parse(section.Value["RankEndValue"]))
                {
                    return section.Value;
                }
            }
            return mSections.Values.Last();
        }

        private static List<Dictionary<string, string>> Rows(string file)
        {
            string[] lines = File.ReadAllLines(file).Where(line => line.Length > 0).ToArray();
            string[] header = lines[0].Split(',');
            return lines.Skip(1).Select(line => line.Split(','))
                .Select(cells => header.Select((name, i) => (name, value: i < cells.Length ? cells[i] : string.Empty)).ToDictionary(c => c.name, c => c.value))
                .ToList();
        }
    }
}
