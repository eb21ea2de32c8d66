/*
 * Loads the GameData/PVPOutland table into PVPOutlandItem rows keyed by OutlandId and returns a
 * row by its id. Each row can get its map's display name and icon by asking the MapCSV table about
 * its MapId. Each row also hands itself out as an IEndlessDataProvider.
 */
namespace CSVData {
    using System.Collections.Generic;

    public class PVPOutlandCSV : CSVBase<PVPOutlandCSV> {
        private Dictionary<int, PVPOutlandItem> mDic = new Dictionary<int, PVPOutlandItem>();

        protected override void Load() {
            CSVTable table = CSVTableBundle.Load("GameData/PVPOutland");
            foreach (CSVTable.RowData data in table.Records) {
                PVPOutlandItem item = new PVPOutlandItem();
                item.OutlandId = CastUtil.ParseInt(data["OutlandId"], 0);
                item.Mode = CastUtil.ParseByte(data["Mode"], 0);
                item.GameLogicId = CastUtil.ParseInt(data["GameLogicId"], 0);
                item.MapId = CastUtil.ParseInt(data["MapId"], 0);
                item.GamePlayRes = data["GamePlayRes"];
                item.PosPointCount = CastUtil.ParseInt(data["PosPointCount"], 0);
                item.FireMode = CastUtil.ParseInt(data["FireMode"], 0);
                // IsShowRadar is true only when the column parses to exactly 1. Any other number,
                // including the fallback 0, gives false.
                item.IsShowRadar = (CastUtil.ParseInt(data["IsShowRadar"], 0) == 1);
                // A repeated OutlandId makes Dictionary.Add throw, so outland ids must be unique
                // in the table.
                this.mDic.Add(item.OutlandId, item);
            }
        }

        public PVPOutlandItem GetItem(int outlandId) {
            if (mDic.ContainsKey(outlandId)) {
                return this.mDic[outlandId];
            }
            return null;
        }

        public class PVPOutlandItem : IEndlessDataProvider {
            public int MapId;
            public byte Mode;
            public int GameLogicId;
            public int OutlandId;
            public string GamePlayRes;
            public int PosPointCount;
            public int FireMode;
            public bool IsShowRadar;

            public PVPOutlandItem() {
                this.MapId = 0;
                this.OutlandId = 0;
            }

            /// <summary>
            /// Looks up the map row again on every read. When there is no row for MapId, it returns
            /// the StaticText string for TextType.EndlessUi in place of a map name.
            /// </summary>
            public string MapName {
                get {
                    MapCSV.MapItem item = CSVBase<MapCSV>.Instance.GetItem(this.MapId);
                    if (item != null) {
                        return Localization.Get(item.ShowName);
                    }
                    return StaticText.LoadKey(StaticText.TextType.EndlessUi);
                }
            }

            /// <summary>
            /// When there is no map row for MapId, the icon is string.Empty.
            /// </summary>
            public string MapIcon {
                get {
                    MapCSV.MapItem item = CSVBase<MapCSV>.Instance.GetItem(this.MapId);
                    if (item != null) {
                        return item.Icon;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// The item itself is the payload that IEndlessDataProvider hands out.
            /// </summary>
            public object GetData() {
                return this;
            }
        }

    }
}
