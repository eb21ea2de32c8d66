/*
 * Shows advertisement textures for one named slot. Each component adds itself to a static registry
 * on Awake and asks AdvConfig to pull data for its PositionName. The static SetBytes then delivers
 * an image to every registered component with that name. Each such component decodes the image
 * into a texture and keeps its list sorted by Index, which GetTextureList and GetAdvItem read.
 */
using UnityEngine;

using System.Collections.Generic;

namespace GameUpdate {
    public class AdvPosition : MonoBehaviour {
        public string PositionName;

        public class _AdvItem {
            public int Index;
            public Texture2D Tex;
            public int JumpEnum;
            public int JumpId;
        }

        List<_AdvItem> mAdvList = new List<_AdvItem>();

        /// <summary>
        /// Shared by all instances; two components with the same PositionName both receive every
        /// image.
        /// </summary>
        static List<AdvPosition> Positions = new List<AdvPosition>();

        public static void SetBytes(string positionName, int index, byte[] data, int width, int height,int jumpEnum, int jumpId) {
            for (int i = 0; i < Positions.Count; ++i) {
                if (Positions[i].PositionName.Equals(positionName)) {
                    Positions[i].SetBytes(index, data, width, height, jumpEnum, jumpId);
                }
            }
        }

        public void Awake() {
            Positions.Add(this);
            AdvConfig.Instance.PullAdvData(this.PositionName);
        }

        public List<Texture2D> GetTextureList() {
            // An empty list triggers another pull, but the returned list is built from whatever
            // mAdvList holds at this moment.
            if(mAdvList.Count == 0) {
                AdvConfig.Instance.PullAdvData(this.PositionName);
            }

            var list = new List<Texture2D>();
            foreach (var item in mAdvList) {
                list.Add(item.Tex);
            }
            
            return list;
        }

        public void SetBytes(int index, byte[] param, int width, int height,int jumpEnum, int jumpId) {
            _AdvItem item = new _AdvItem();
            item.Index = index;
            // LoadImage replaces the texture's size and format with those of the decoded image
            // when decoding succeeds, so the given width and height are only a starting size.
            item.Tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            item.Tex.name = string.Empty;
            bool suc = item.Tex.LoadImage(param);
            item.JumpEnum = jumpEnum;
            item.JumpId = jumpId;

            mAdvList.Add(item);
            // Sorts ascending by Index after every insert, e.g. Indexes added as 3, 1, 2 end up
            // ordered 1, 2, 3.
            mAdvList.Sort((a, b) => a.Index - b.Index);
        }

        public _AdvItem GetAdvItem(int index) {
            // The argument is a list position, not an Index value: with stored Indexes 2 and 5,
            // GetAdvItem(1) returns the item with Index 5. Out-of-range positions give null.
            if(index < 0 || index >= mAdvList.Count) {
                return null;
            }
            return mAdvList[index];
        }
    }
}
