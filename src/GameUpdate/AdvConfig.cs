using System.Collections.Generic;
using UnityEngine;

namespace GameUpdate {
    // The advert list the update server publishes: one advert a line,
    // "positionId,index,fileName,hashCode,width,height,jumpEnum,jumpId".
    public class AdvConfig {
        public static readonly AdvConfig Instance = new AdvConfig();

        List<AdvItem> mItems = new List<AdvItem>();

        public void BeginLoadFromWeb() {
            LoadAdvConfigLogic.Start(null);
        }

        // Parses the list and starts loading each picture (from the local copy, else from the server).
        public void LoadFromString(string content) {
            mItems.Clear();
            if (string.IsNullOrEmpty(content)) {
                return;
            }
            foreach (string line in content.Split('\n')) {
                string[] fields = line.Trim().Split(',');
                if (fields.Length < 8) {
                    continue;
                }
                AdvItem item = new AdvItem();
                item.PositionId = fields[0];
                item.Index = CastUtil.ParseInt(fields[1]);
                item.FileName = fields[2];
                item.HashCode = fields[3];
                item.Width = CastUtil.ParseInt(fields[4]);
                item.Height = CastUtil.ParseInt(fields[5]);
                item.JumpEnum = CastUtil.ParseInt(fields[6]);
                item.JumpId = CastUtil.ParseInt(fields[7]);
                mItems.Add(item);
                item.Load();
            }
        }

        // Hands the loaded pictures of one position to its AdvPosition views.
        public void PullAdvData(string positionName) {
            foreach (AdvItem item in mItems) {
                if (item.PositionId == positionName) {
                    item.PushData();
                }
            }
        }
    }
}
