/*
 * Reads the message table once into a dictionary keyed by Id and answers lookups by id, with null
 * for an unknown one. Every numeric cell falls back to 0 when it does not parse, and the Color
 * cell goes through ParseColor, which keeps the MessageInfo default when the cell is unusable.
 */
using System.Collections.Generic;
using System.Globalization;

namespace CSVData
{
    /// <summary>
    /// The game messages: table "MessageInfo", keyed by column "Id", columns named after the
    /// MessageInfo fields. Color is hex "RRGGBB" or "RRGGBBAA"; an empty cell gives white.
    /// </summary>
    public class MessageData : CSVBase<MessageData>
    {
        private Dictionary<int, MessageInfo> mDic = new Dictionary<int, MessageInfo>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("MessageInfo");
            foreach (CSVTable.RowData row in table.Records)
            {
                MessageInfo info = new MessageInfo();
                info.Id = CastUtil.ParseInt(row["Id"], 0);
                info.Type = CastUtil.ParseInt(row["Type"], 0);
                info.Pos = CastUtil.ParseInt(row["Pos"], 0);
                info.Param1 = row["Param1"];
                info.Param2 = CastUtil.ParseInt(row["Param2"], 0);
                info.Param3 = CastUtil.ParseFloat(row["Param3"], 0);
                info.Param4 = CastUtil.ParseInt(row["Param4"], 0);
                // Passing the new info's own Color makes white the fallback, so an empty or
                // malformed cell leaves the default untouched.
                info.Color = ParseColor(row["Color"], info.Color);
                info.FontIndex = CastUtil.ParseInt(row["FontIndex"], 0);
                info.UISoundType = CastUtil.ParseInt(row["UISoundType"], 0);
                // A repeated Id makes Add throw.
                mDic.Add(info.Id, info);
            }
        }

        private static UnityEngine.Color ParseColor(string hex, UnityEngine.Color defaultColor)
        {
            uint value;
            // Only six or eight hex digits are accepted; any other length falls back.
            if (string.IsNullOrEmpty(hex) || (hex.Length != 6 && hex.Length != 8)
                || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return defaultColor;
            }
            // Six digits carry no alpha, so an opaque FF is appended: "FF8000" becomes 0xFF8000FF
            // and yields red 1, green 128/255 ≈ 0.50, blue 0 and alpha 1.
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            return new UnityEngine.Color((value >> 24) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }

        public MessageInfo GetMessageInfoById(int id)
        {
            MessageInfo info;
            return mDic.TryGetValue(id, out info) ? info : null;
        }
    }
}
