// Stand-in for the game servers' store: the accounts, characters and zones they keep, in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public sealed class Zone
    {
        public uint Id;
        public string Name;
        public AS.EZoneState State;
    }

    public sealed class Account
    {
        public string Name;
        public string Password;

        /// <summary>The account's character in each zone.</summary>
        public Dictionary<uint, Character> Characters = new Dictionary<uint, Character>();
    }

    /// <summary>A character's state; each area's file adds what it keeps (Server.Items.cs the bag).</summary>
    public sealed partial class Character
    {
        public uint Id;
        public string Name;
        public ushort Job;
        public ushort Level;

        /// <summary>Amounts by ECoinFamily (experience included).</summary>
        public uint[] Coins = new uint[(int)ECoinFamily.E_CoinFamily_Limit];
    }

    /// <summary>
    /// What the auth server handed out for a zone select: the game server takes it back as the
    /// enter request's PlayerId.
    /// </summary>
    public sealed class Session
    {
        public Account Account;
        public Zone Zone;
    }

    public sealed class World
    {
        private const string TablesFolder = "StreamingAssets/AssetBundles/CSV/CSVTables.unity3d/tables";

        public readonly List<Zone> Zones = new List<Zone>();
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly Dictionary<uint, Character> Characters = new Dictionary<uint, Character>();
        public readonly Dictionary<uint, Session> Sessions = new Dictionary<uint, Session>();

        /// <summary>The first level of the level table (char_level_up).</summary>
        public readonly ushort StartLevel;

        /// <summary>The first character template (char_template), offered to a new character.</summary>
        public readonly ushort StartJob;

        /// <summary>The folder of the game's tables, which the areas read.</summary>
        public readonly string TablesPath;

        private uint mLastId;

        public World(string dataRoot, string zonesFile)
        {
            foreach (string[] row in Rows(zonesFile))
            {
                Zone zone = new Zone();
                zone.Id = uint.Parse(row[0]);
                zone.Name = row[1];
                zone.State = Enum.Parse<AS.EZoneState>(row[2]);
                Zones.Add(zone);
            }
            StartLevel = Rows(Path.Combine(dataRoot, TablesFolder, "char_level_up.csv")).Min(row => ushort.Parse(row[0]));
            StartJob = Rows(Path.Combine(dataRoot, TablesFolder, "char_template.csv")).Min(row => ushort.Parse(row[0]));
            TablesPath = Path.Combine(dataRoot, TablesFolder);
        }

        /// <summary>The lines of a CSV file after its header, split at commas.</summary>
        private static IEnumerable<string[]> Rows(string file)
        {
            return File.ReadAllLines(file).Skip(1).Where(line => line.Length > 0).Select(line => line.Split(','));
        }

        /// <summary>A new id for a character or a session.</summary>
        public uint NewId()
        {
            return ++mLastId;
        }

        public Zone FindZone(uint id)
        {
            return Zones.Find(zone => zone.Id == id);
        }

        public bool NameInUse(string name)
        {
            return Characters.Values.Any(character => character.Name == name);
        }

        /// <summary>
        /// Makes the account's character in the zone, at the start the tables give.
        /// </summary>
        public Character CreateCharacter(Account account, Zone zone, string name)
        {
            Character character = new Character();
            character.Id = NewId();
            character.Name = name;
            character.Job = StartJob;
            character.Level = StartLevel;
            Characters.Add(character.Id, character);
            account.Characters[zone.Id] = character;
            return character;
        }
    }
}
