using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The airships: table "airship_template", keyed by the ship type (column "Type"), with the
    /// localization key of its name (column "AirShipName").
    /// </summary>
    public class AirShipTemplateCsv : CSVBase<AirShipTemplateCsv>
    {
        private Dictionary<EAirShipType, AirShipData> mDic = new Dictionary<EAirShipType, AirShipData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("airship_template");
            foreach (CSVTable.RowData row in table.Records)
            {
                AirShipData data = new AirShipData();
                data.Type = (EAirShipType)CastUtil.ParseInt(row["Type"], 0);
                data.AirShipName = row["AirShipName"];
                // A repeated Type makes Add throw.
                mDic.Add(data.Type, data);
            }
        }

        /// <summary>
        /// Returns null when the type is unknown.
        /// </summary>
        public AirShipData GetShipDataByType(EAirShipType type)
        {
            AirShipData data;
            return mDic.TryGetValue(type, out data) ? data : null;
        }
    }
}
