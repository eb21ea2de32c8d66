using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The maps: table "map", keyed by column "Id", with the scene name, the display name key, the
    /// icon and the background music path.
    /// </summary>
    public class MapCSV : CSVBase<MapCSV>
    {
        public class MapItem
        {
            public int Id;
            public string MapName;
            public string ShowName;
            public string Icon;
            public string MusicPath;
        }

        private Dictionary<int, MapItem> mDic = new Dictionary<int, MapItem>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("map");
            foreach (CSVTable.RowData row in table.Records)
            {
                MapItem item = new MapItem();
                item.Id = CastUtil.ParseInt(row["Id"], 0);
                item.MapName = row["MapName"];
                item.ShowName = row["ShowName"];
                item.Icon = row["Icon"];
                item.MusicPath = row["MusicPath"];
                // A repeated Id makes Add throw.
                mDic.Add(item.Id, item);
            }
        }

        /// <summary>
        /// Returns null when the id is unknown.
        /// </summary>
        public MapItem GetItem(int mapId)
        {
            MapItem item;
            return mDic.TryGetValue(mapId, out item) ? item : null;
        }

        /// <summary>
        /// Returns null when the id is unknown.
        /// </summary>
        public string GetMusicPathById(int mapId)
        {
            MapItem item = GetItem(mapId);
            return item != null ? item.MusicPath : null;
        }
    }
}
