using System.Collections.Generic;
using CSVData;

namespace Table
{
    /// <summary>
    /// The camera animation bundles, one per AnimType: table "camera_anim", keyed by the type's
    /// value, with the bundle URI in column "url".
    /// </summary>
    public class CameraAnimCsv : CSVBase<CameraAnimCsv>
    {
        /// <summary>
        /// Zhuangshu must stay first and Invalid last: loaders walk the types between them.
        /// </summary>
        public enum AnimType
        {
            Zhuangshu,
            CAMERA,
            WEAPON,
            Invalid
        }

        private Dictionary<AnimType, string> mUrls = new Dictionary<AnimType, string>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("camera_anim");
            for (AnimType type = AnimType.Zhuangshu; type < AnimType.Invalid; type++)
            {
                if (table.IsExistKey((int)type)) mUrls[type] = table[(int)type]["url"];
            }
        }

        public string GetBundleUrlByType(AnimType type)
        {
            string url;
            return mUrls.TryGetValue(type, out url) ? url : null;
        }

        public string[] GetBundleUrls()
        {
            return new List<string>(mUrls.Values).ToArray();
        }
    }
}
