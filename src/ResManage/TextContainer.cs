using System.Collections.Generic;
using UnityEngine;

namespace ResManage
{
    /// <summary>
    /// ScriptableObject asset of the data bundle holding one text file per language, in the order
    /// of ConfigData.ELanguages.
    /// </summary>
    public class TextContainer : ScriptableObject
    {
        public List<TextAsset> Languages;
    }
}
